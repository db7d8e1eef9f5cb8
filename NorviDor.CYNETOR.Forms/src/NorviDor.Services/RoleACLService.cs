using NorviDor.Tools;
using System.Windows.Forms;

namespace NorviDor.Services
{
    public class RoleACLService
    {
        /// <summary>
        /// Disables each control of the form that the roleacl table lists for the role; a listed name that the
        /// form lacks is passed over.
        /// </summary>
        public static void ApplyACL(Form form, string role)
        {
            using (var cmd = Utils.GetConnection().CreateCommand())
            {
                cmd.CommandText = "select controlname from roleacl where role = @role and formname = @form";
                cmd.Parameters.AddWithValue("@role", role);
                cmd.Parameters.AddWithValue("@form", form.Name);

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        foreach (var control in form.Controls.Find(reader.GetString(0), true))
                            control.Enabled = false;
                    }
                }
            }
        }
    }
}
