/*
 * Shows a title, a message and a progress bar in a fixed dialog with no control box, centred on
 * screen and kept out of the taskbar. Min, Max, Value and Label pass straight through to the bar
 * and the label, so callers drive progress by setting them.
 */
using Syncfusion.Windows.Forms;

namespace NorviDor.Forms
{
    /// <summary>
    /// A small non-modal progress window: Label says what is being done, Min, Max and Value drive the bar.
    /// </summary>
    public class fmPopup : MetroForm
    {
        public fmPopup(string title, string label)
        {
            // This must come first, since setting Label writes to lbMessage, which is created
            // here.
            this.InitializeComponent();

            this.Text = title;
            this.Label = label;
        }

        public int Min
        {
            get { return progressBar1.Minimum; }
            set { progressBar1.Minimum = value; }
        }

        public int Max
        {
            get { return progressBar1.Maximum; }
            set { progressBar1.Maximum = value; }
        }

        public int Value
        {
            get { return progressBar1.Value; }
            // The bar throws when the value lies outside Minimum to Maximum, so set the range
            // before the value.
            set { progressBar1.Value = value; }
        }

        public string Label
        {
            get { return lbMessage.Text; }
            set { lbMessage.Text = value; }
        }

        #region - UI -

        private void InitializeComponent()
        {
            this.lbMessage = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // lbMessage
            // 
            this.lbMessage.Location = new System.Drawing.Point(12, 12);
            this.lbMessage.Name = "lbMessage";
            this.lbMessage.Size = new System.Drawing.Size(360, 20);
            this.lbMessage.TabIndex = 0;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(12, 40);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(360, 23);
            this.progressBar1.TabIndex = 1;
            // 
            // fmPopup
            // 
            this.ClientSize = new System.Drawing.Size(384, 75);
            this.ControlBox = false;
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lbMessage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "fmPopup";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label lbMessage;
        private System.Windows.Forms.ProgressBar progressBar1;

        #endregion
    }
}
