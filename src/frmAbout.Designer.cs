using System.Drawing;
using System.Windows.Forms;

namespace PDFToEXEConverter
{
    partial class frmAbout
    {
        private void InitializeComponent()
        {
            this.lblTitle = new Label();
            this.lblVersion = new Label();
            this.lblLicense = new Label();
            this.btnOK = new Button();
            this.SuspendLayout();
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new Font(this.Font, FontStyle.Bold);
            this.lblTitle.Location = new Point(12, 15);
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new Point(12, 40);
            this.lblLicense.AutoSize = true;
            this.lblLicense.Location = new Point(12, 65);
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(217, 95);
            this.btnOK.Size = new Size(75, 25);
            this.btnOK.Text = "OK";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnOK;
            this.ClientSize = new Size(304, 132);
            this.Controls.AddRange(new Control[] { this.lblTitle, this.lblVersion, this.lblLicense, this.btnOK });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label lblTitle;
        private Label lblVersion;
        internal Label lblLicense;
        private Button btnOK;
    }
}
