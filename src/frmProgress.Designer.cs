using System.Drawing;
using System.Windows.Forms;

namespace PDFToEXEConverter
{
    partial class frmProgress
    {
        private void InitializeComponent()
        {
            this.lblOutputFile = new Label();
            this.lblFileNumber = new Label();
            this.lblTime = new Label();
            this.progressBar1 = new ProgressBar();
            this.btnPause = new Button();
            this.btnStop = new Button();
            this.timTime = new Timer();
            this.SuspendLayout();
            this.lblOutputFile.AutoEllipsis = true;
            this.lblOutputFile.Location = new Point(12, 12);
            this.lblOutputFile.Size = new Size(300, 20);
            this.lblFileNumber.Location = new Point(320, 12);
            this.lblFileNumber.Size = new Size(80, 20);
            this.lblFileNumber.TextAlign = ContentAlignment.TopRight;
            this.progressBar1.Location = new Point(12, 36);
            this.progressBar1.Size = new Size(388, 23);
            this.lblTime.AutoSize = true;
            this.lblTime.Location = new Point(12, 72);
            this.lblTime.Text = "00:00:00";
            this.btnPause.Location = new Point(244, 67);
            this.btnPause.Size = new Size(75, 25);
            this.btnPause.Text = "Pause";
            this.btnPause.Click += new System.EventHandler(this.btnPause_Click);
            this.btnStop.Location = new Point(325, 67);
            this.btnStop.Size = new Size(75, 25);
            this.btnStop.Text = "Stop";
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            this.timTime.Interval = 1000;
            this.timTime.Tick += new System.EventHandler(this.timTime_Tick);
            this.ClientSize = new Size(412, 104);
            this.Controls.AddRange(new Control[] { this.lblOutputFile, this.lblFileNumber, this.progressBar1, this.lblTime, this.btnPause, this.btnStop });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Please wait ...";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public Label lblOutputFile;
        public Label lblFileNumber;
        private Label lblTime;
        public ProgressBar progressBar1;
        internal Button btnPause;
        internal Button btnStop;
        public Timer timTime;
    }
}
