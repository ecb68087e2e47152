using System.Drawing;
using System.Windows.Forms;

namespace PDFToEXEConverter
{
    partial class frmPleaseBuy
    {
        private void InitializeComponent()
        {
            this.lblNotice = new Label();
            this.btnBuy = new Button();
            this.btnClose = new Button();
            this.SuspendLayout();
            this.lblNotice.Location = new Point(12, 12);
            this.lblNotice.Size = new Size(360, 45);
            this.lblNotice.Text = "This is the trial version. Please buy the application to use it without limits.";
            this.btnBuy.Location = new Point(216, 64);
            this.btnBuy.Size = new Size(75, 25);
            this.btnBuy.Text = "Buy";
            this.btnBuy.Click += new System.EventHandler(this.btnBuy_Click);
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(297, 64);
            this.btnClose.Size = new Size(75, 25);
            this.btnClose.Text = "Close";
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(384, 101);
            this.Controls.AddRange(new Control[] { this.lblNotice, this.btnBuy, this.btnClose });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Please Buy";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label lblNotice;
        private Button btnBuy;
        private Button btnClose;
    }
}
