/*
 * Declares the main form's shared state and sets it up. The constructor wires the form events,
 * creates the six columns of dt and binds dgFiles to it. The other methods add a single PDF, size
 * the grid columns and prepare an FFmpeg process.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace PDFToEXEConverter
{
    public partial class frmMain : CustomForm
    {
        /// <summary>
        /// Set in the constructor to the most recently created frmMain.
        /// </summary>
        public static frmMain Instance = null;

        /// <summary>
        /// File list filled by AddFile and rebound by ChangeLanguage; its rows outlive a rebuild of
        /// the form.
        /// </summary>
        public DataTable dt = new DataTable();

        public bool InExit = false;
        // True until SetupOnLoad has filled the controls, so that no preview update saves their
        // empty values over the settings first.
        public bool InSetupOnLoad = true;
        public bool InChangeLanguage = false;
        public bool InSelectedWatermarkImage = false;
        public bool SilentAdd = false;
        public bool OperationStopped = false;
        public bool OperationPaused = false;

        public bool FreeForPersonalUse = false;
        public bool FreeForPersonalAndCommercialUse = false;

        public string Err = "";
        public string FirstOutputDocument = "";
        public string InputFilepath = "";
        public string cmbOutputDirText = "";
        public string txtEXEFilenameText = "";
        public string txtFilename = "";

        /// <summary>
        /// Both stay -1 until SetupOnLoad records the list indexes, 26 and 27.
        /// </summary>
        public int NoneImageTransition = -1;
        public int NoneArrowsImageTransition = -1;

        public Dictionary<string, string> dictMetadata = new Dictionary<string, string>();

        public Process psFFMpeg = null;

        public const int MM_MCINOTIFY = 0x3B9;

        public frmMain()
        {
            InitializeComponent();

            // Wired here, not in InitializeComponent, which ChangeLanguage runs again.
            this.ClientSize = new Size(900, 650);
            this.Load += new EventHandler(this.frmMain_Load);
            this.FormClosing += new FormClosingEventHandler(this.frmMain_FormClosing);
            this.KeyUp += new KeyEventHandler(this.frmMain_KeyUp);
            this.Resize += new EventHandler(this.frmMain_Resize);

            Instance = this;

            // Columns.Add with only a name creates string columns, so every cell holds text or
            // DBNull.
            dt.Columns.Add("filename");
            dt.Columns.Add("fullfilepath");
            dt.Columns.Add("sizekb");
            dt.Columns.Add("filedate");
            dt.Columns.Add("rootfolder");
            dt.Columns.Add("password");

            dgFiles.AutoGenerateColumns = false;
            dgFiles.DataSource = dt;
        }

        public void AddFile(string filepath)
        {
            // Non-PDF files are ignored without a message; an accepted file uses its own directory
            // as its root folder.
            if (Module.IsPDFDocument(filepath) == false) return;

            AddFile(filepath, "", Path.GetDirectoryName(filepath));
            RecentFilesHelper.AddRecentFile(Path.GetFullPath(filepath));
        }

        private void ResizeControls()
        {
            // The five percentages add up to 100 of the width left after the row headers and a
            // scroll bar. For 1000 pixels that gives 200, 400, 100, 180 and 120, with integer
            // division rounding down.
            int width = dgFiles.ClientSize.Width - dgFiles.RowHeadersWidth - SystemInformation.VerticalScrollBarWidth;
            colFileName.Width = width * 20 / 100;
            colFullFilePath.Width = width * 40 / 100;
            colSizeKB.Width = width * 10 / 100;
            colFileDate.Width = width * 18 / 100;
            colPassword.Width = width * 12 / 100;
        }

        private void CreateFFMpegProcess()
        {
            // Only a stored value of 1 selects ffmpeg64.exe; 0 and 2 both select ffmpeg.exe. The
            // process is configured here but not started.
            string ffmpeg = Properties.Settings.Default.FFMPEG64Bit == 1 ? "ffmpeg64.exe" : "ffmpeg.exe";

            psFFMpeg = new Process();
            psFFMpeg.StartInfo.FileName = Path.Combine(Application.StartupPath, ffmpeg);
            psFFMpeg.StartInfo.UseShellExecute = false;
            psFFMpeg.StartInfo.CreateNoWindow = true;
            psFFMpeg.StartInfo.RedirectStandardOutput = true;
            psFFMpeg.StartInfo.RedirectStandardError = true;
        }
    }
}
