// Plain stand-in for Syncfusion's Windows Forms controls, which are not served (paid licence): MetroForm is a
// Form and ButtonAdv a Button, with only the properties that the forms set; the Metro look is not drawn.
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms
{
    public enum ButtonAppearance
    {
        Metro
    }

    public class MetroForm : Form
    {
        public Color BorderColor { get; set; }
        public int BorderThickness { get; set; }
        public Color CaptionBarColor { get; set; }
        public Color CaptionButtonColor { get; set; }
        public Font CaptionFont { get; set; }
        public Color CaptionForeColor { get; set; }
        public bool DropShadow { get; set; }
    }

    public class ButtonAdv : Button
    {
        public ButtonAppearance Appearance { get; set; }
        public Size BeforeTouchSize { get; set; }
        public bool IsBackStageButton { get; set; }
    }
}
