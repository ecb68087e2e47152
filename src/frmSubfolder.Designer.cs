using System.Drawing;
using System.Windows.Forms;

namespace PDFToEXEConverter
{
    partial class frmSubfolder
    {
        private void InitializeComponent()
        {
            this.lblSubfolder = new Label();
            this.txtSubfolder = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblSubfolder.AutoSize = true;
            this.lblSubfolder.Location = new Point(12, 12);
            this.txtSubfolder.Location = new Point(12, 32);
            this.txtSubfolder.Size = new Size(360, 20);
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(216, 64);
            this.btnOK.Size = new Size(75, 25);
            this.btnOK.Text = "OK";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(297, 64);
            this.btnCancel.Size = new Size(75, 25);
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(384, 101);
            this.Controls.AddRange(new Control[] { this.lblSubfolder, this.txtSubfolder, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label lblSubfolder;
        internal TextBox txtSubfolder;
        internal Button btnOK;
        private Button btnCancel;
    }
}
