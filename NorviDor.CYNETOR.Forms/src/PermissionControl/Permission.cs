using System.Windows.Forms;

namespace PermissionControl
{
    /// <summary>
    /// Hides the DoseAid-only controls (those whose Name holds "DoseAid", at any depth) when the installation
    /// is not a DoseAid one.
    /// </summary>
    public class Permission
    {
        private bool forDoseAid;

        public Permission(Form form, bool forDoseAid)
        {
            this.forDoseAid = forDoseAid;
        }

        public void ApplyPermissions(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                if (!forDoseAid && control.Name.Contains("DoseAid"))
                    control.Visible = false;

                ApplyPermissions(control);
            }
        }
    }
}
