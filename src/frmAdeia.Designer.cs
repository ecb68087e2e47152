using System.Drawing;
using System.Windows.Forms;

namespace PDFToEXEConverter
{
    partial class frmAdeia
    {
        private void InitializeComponent()
        {
            this.lblKey = new Label();
            this.txtKey = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblKey.AutoSize = true;
            this.lblKey.Location = new Point(12, 12);
            this.lblKey.Text = "License Key :";
            this.txtKey.Location = new Point(12, 32);
            this.txtKey.Size = new Size(360, 20);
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
            this.Controls.AddRange(new Control[] { this.lblKey, this.txtKey, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Enter License Key";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label lblKey;
        internal TextBox txtKey;
        internal Button btnOK;
        private Button btnCancel;
    }
}
