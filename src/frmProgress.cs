/*
 * Progress window of a conversion run. The constructor publishes itself as Instance. Its buttons
 * act on shared state of frmMain: Stop sets OperationStopped and cancels bwConvertToEXE, and Pause
 * toggles OperationPaused.
 */
using System;

namespace PDFToEXEConverter
{
    public partial class frmProgress : CustomForm
    {
        public static frmProgress Instance = null;

        private DateTime StartTime = DateTime.Now;

        public frmProgress()
        {
            InitializeComponent();
            Instance = this;
        }

        private void timTime_Tick(object sender, EventArgs e)
        {
            // Elapsed time since construction, for example 75 seconds shows as 00:01:15.
            lblTime.Text = (DateTime.Now - StartTime).ToString(@"hh\:mm\:ss");
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            frmMain.Instance.OperationStopped = true;
            frmMain.Instance.bwConvertToEXE.CancelAsync();
        }

        private void btnPause_Click(object sender, EventArgs e)
        {
            frmMain.Instance.OperationPaused = !frmMain.Instance.OperationPaused;
            btnPause.Text = frmMain.Instance.OperationPaused ? "Resume" : "Pause";
        }
    }
}
