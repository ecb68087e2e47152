using System.Drawing;
using System.Windows.Forms;

namespace PDFToEXEConverter
{
    partial class frmMultipleFiles
    {
        private void InitializeComponent()
        {
            this.lblFiles = new Label();
            this.txtFiles = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblFiles.AutoSize = true;
            this.lblFiles.Location = new Point(12, 12);
            this.lblFiles.Text = "One PDF file or folder a line :";
            this.txtFiles.AcceptsReturn = true;
            this.txtFiles.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtFiles.Location = new Point(12, 32);
            this.txtFiles.Multiline = true;
            this.txtFiles.ScrollBars = ScrollBars.Both;
            this.txtFiles.Size = new Size(520, 280);
            this.txtFiles.WordWrap = false;
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(376, 322);
            this.btnOK.Size = new Size(75, 25);
            this.btnOK.Text = "OK";
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(457, 322);
            this.btnCancel.Size = new Size(75, 25);
            this.btnCancel.Text = "Cancel";
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(544, 359);
            this.Controls.AddRange(new Control[] { this.lblFiles, this.txtFiles, this.btnOK, this.btnCancel });
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "File List";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label lblFiles;
        public TextBox txtFiles;
        private Button btnOK;
        private Button btnCancel;
    }
}
