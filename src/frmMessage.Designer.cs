using System.Drawing;
using System.Windows.Forms;

namespace PDFToEXEConverter
{
    partial class frmMessage
    {
        private void InitializeComponent()
        {
            this.lblMsg = new Label();
            this.txtMsg = new TextBox();
            this.btnOK = new Button();
            this.SuspendLayout();
            this.lblMsg.AutoSize = true;
            this.lblMsg.Location = new Point(12, 12);
            this.txtMsg.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtMsg.Location = new Point(12, 32);
            this.txtMsg.Multiline = true;
            this.txtMsg.ReadOnly = true;
            this.txtMsg.ScrollBars = ScrollBars.Both;
            this.txtMsg.Size = new Size(620, 200);
            this.txtMsg.WordWrap = false;
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.Location = new Point(557, 242);
            this.btnOK.Size = new Size(75, 25);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.AcceptButton = this.btnOK;
            this.ClientSize = new Size(644, 279);
            this.Controls.AddRange(new Control[] { this.lblMsg, this.txtMsg, this.btnOK });
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Message";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public Label lblMsg;
        public TextBox txtMsg;
        private Button btnOK;
    }
}
