using System.Drawing;
using System.Windows.Forms;

namespace PDFToEXEConverter
{
    partial class frmOptions
    {
        private void InitializeComponent()
        {
            this.lblEXEFilename = new Label();
            this.txtEXEFilename = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblEXEFilename.AutoSize = true;
            this.lblEXEFilename.Location = new Point(12, 12);
            this.lblEXEFilename.Text = "Output Filename Pattern ([FILENAME] = name of the document) :";
            this.txtEXEFilename.Location = new Point(12, 32);
            this.txtEXEFilename.Size = new Size(360, 20);
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(216, 64);
            this.btnOK.Size = new Size(75, 25);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(297, 64);
            this.btnCancel.Size = new Size(75, 25);
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(384, 101);
            this.Controls.AddRange(new Control[] { this.lblEXEFilename, this.txtEXEFilename, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Output Filename Pattern";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label lblEXEFilename;
        internal TextBox txtEXEFilename;
        internal Button btnOK;
        private Button btnCancel;
    }
}
