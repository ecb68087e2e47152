/*
 * Turns each PDF listed in the file grid into a standalone executable or zip, using the options
 * the user set on the form. The convert button handler checks the output folder and calls
 * SaveVariables to copy control values into application settings and string fields. It then starts
 * bwConvertToEXE and pumps messages until the worker finishes, and only after that reports stops,
 * errors or success. For each row, the worker extracts the page images with PDFImageExtractor,
 * keeps the document metadata in dictMetadata and passes the images to CreateEXESlideshow.
 * WriteProjectFile builds the project XML from those settings and from dictMetadata. The worker
 * and the form share Err, FirstOutputDocument, OperationStopped and OperationPaused.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

using Ionic.Zip;

using PdfiumViewer;

namespace PDFToEXEConverter
{
    public partial class frmMain : CustomForm
    {
        /// <summary>
        /// Builds the project XML by concatenating strings, writes it to filepath, saves the
        /// settings and returns the same text. Almost every value comes from
        /// Properties.Settings.Default, so SaveVariables must have run first. The DocProperties
        /// section comes from dictMetadata, which holds the metadata of the document extracted most
        /// recently.
        /// </summary>
        private string WriteProjectFile(string filepath)
        {
            string project = "";
            
            string BGMUSIC = "";

            // Any non-empty music setting is written under one fixed name and never under the
            // user's path. With no music set, the BackgroundMusic attribute stays empty.
            if (Properties.Settings.Default.BackgroundMusic != String.Empty)
            {
                BGMUSIC = "belbenexAudioBackgroundMusic.wav"; // always set the music name to this fixed name
            }

            // Only half the configured effect duration is written to the project: a setting of
            // 1.00 gives EffectDuration="0.50".
            decimal EFFECT = Properties.Settings.Default.EffectDuration;
            EFFECT = EFFECT / 2;

            // A new GUID on every call. It is written as the GUID attribute and also put in front
            // of each encrypted limit, so every limit value carries the same GUID as the Misc
            // element.
            string GUID = System.Guid.NewGuid().ToString();
            
            string MaxViewTimesString = "";
            string MaxPrintTimesString = "";
            string MaxReadingString = "";

            // An enabled limit is encrypted as "GUID|||value", for example "GUID|||5" for five
            // views. A disabled limit stays an empty string, so its attribute is written as "".
            if (Properties.Settings.Default.MaxViewTimes == true)
            {
                MaxViewTimesString = EncryptHelper.EncryptString(GUID + "|||" + Properties.Settings.Default.MaxViewTimesValue.ToString(), "LIMITS_KEY_PLACEHOLDER");
            }

            if (Properties.Settings.Default.MaxPrintTimes == true)
            {
                MaxPrintTimesString = EncryptHelper.EncryptString(GUID + "|||" + Properties.Settings.Default.MaxPrintTimesValue.ToString(), "LIMITS_KEY_PLACEHOLDER");
            }

            if (Properties.Settings.Default.MaxReading == true)
            {
                // The reading limit is converted to a total number of seconds: 1 h 30 min 0 s
                // becomes TotalSeconds 5400, encrypted as "GUID|||5400".
                TimeSpan t = new TimeSpan(Properties.Settings.Default.MaxReadingHours, Properties.Settings.Default.MaxReadingMinutes, Properties.Settings.Default.MaxReadingSeconds);

                MaxReadingString = EncryptHelper.EncryptString(GUID + "|||" + t.TotalSeconds.ToString(), "LIMITS_KEY_PLACEHOLDER");
            }

            string ExpireAfterTimeString = "";
            if (Properties.Settings.Default.ExpireAfterTime == true)
            {
                // The expiry keeps the days apart from the hours, minutes and seconds. For
                // example, 2 days and 0:10:00 becomes "GUID|||2|||600".
                TimeSpan t= new TimeSpan(Properties.Settings.Default.ExpireAfterTimeHours, Properties.Settings.Default.ExpireAfterTimeMinutes, Properties.Settings.Default.ExpireAfterTimeSeconds);

                ExpireAfterTimeString = EncryptHelper.EncryptString(GUID + "|||" + Properties.Settings.Default.ExpireAfterTimeDays.ToString() + "|||" + t.TotalSeconds.ToString(), "LIMITS_KEY_PLACEHOLDER");
            }

            string ViewDateFrom = "";
            string ViewDateTo = "";
            string ViewTimeFrom = "";
            string ViewTimeTo = "";
            // Date and time windows are written unencrypted, as Windows file times in UTC
            // converted to decimal strings. A DateTime that is not marked UTC is treated as local
            // time and converted first. An unchecked bound stays an empty string.
            if (Properties.Settings.Default.ViewDateFrom)
            {
                ViewDateFrom = Properties.Settings.Default.ViewDateFromValue.ToFileTimeUtc().ToString();
            }
            if (Properties.Settings.Default.ViewDateTo)
            {
                ViewDateTo = Properties.Settings.Default.ViewDateToValue.ToFileTimeUtc().ToString();
            }
            if (Properties.Settings.Default.ViewTimeFrom)
            {
                ViewTimeFrom = Properties.Settings.Default.ViewTimeFromValue.ToFileTimeUtc().ToString();
            }
            if (Properties.Settings.Default.ViewTimeTo)
            {
                ViewTimeTo = Properties.Settings.Default.ViewTimeToValue.ToFileTimeUtc().ToString();
            }

            // User, domain and computer name lists are encrypted with the restrictions key and,
            // unlike the limits, get no GUID prefix. Machine signatures below are copied as plain
            // text.
            String Usernames = "";
            if (Properties.Settings.Default.ViewUserNames)
            {
                Usernames = EncryptHelper.EncryptString(Properties.Settings.Default.ViewUserNamesValue, "RESTRICTIONS_KEY_PLACEHOLDER");
            }

            String Domainnames = "";
            if (Properties.Settings.Default.ViewDomainNames)
            {
                Domainnames = EncryptHelper.EncryptString(Properties.Settings.Default.ViewDomainNamesValue, "RESTRICTIONS_KEY_PLACEHOLDER");
            }

            String ComputerNames = "";
            if (Properties.Settings.Default.ViewComputerNames)
            {
                ComputerNames = EncryptHelper.EncryptString(Properties.Settings.Default.ViewComputerNamesValue, "RESTRICTIONS_KEY_PLACEHOLDER");
            }

            string Signatures = "";
            if (Properties.Settings.Default.ViewMachineSignatures)
            {
                Signatures = Properties.Settings.Default.ViewMachineSignaturesValue;
            }

            project = "<Project>";

            // Decimals are formatted "#0.00" and any comma becomes a dot, so the separator is
            // always a dot: 2.5 under a comma culture gives "2,50", which becomes "2.50". Booleans
            // are written as True/False. BackgroundColor is a Win32 color integer. Splash colors
            // are three-digit R-G-B, so (255,0,16) gives "255-000-016". Five flags are read
            // straight from checkboxes instead of settings. AskForPasswordValue is already
            // encrypted by SaveVariables. ProhibitCopyScreen receives AllowCopyScreen, which holds
            // the inverse of the allow checkbox.
            project += "<Misc StayOnSlide=\"" + Properties.Settings.Default.StayDuration.ToString("#0.00").Replace(",", ".") + "\" EffectDuration=\"" + EFFECT.ToString("#0.00").Replace(",", ".") + "\" ImageTransition=\"" + Properties.Settings.Default.ImageTransition.ToString() + "\" BackgroundMusic=\"" + Module.XmlEncode(BGMUSIC) + "\" BackgroundMusicVolume=\"" + Properties.Settings.Default.BackgroundMusicVolume + "\" BackgroundMusicLoop=\"" + Properties.Settings.Default.LoopBackgroundMusic + "\" SizeMode=\"" + Properties.Settings.Default.SizeMode + "\" ImageAlign=\"" + Properties.Settings.Default.ImageAlign + "\" BackgroundColor=\"" + ColorTranslator.ToWin32(Properties.Settings.Default.BackgroundColor) + "\" RotateEXIF=\"" + Properties.Settings.Default.RotateImageEXIF + "\" LoopSlideshow=\"" + chkLoopSlideshow.Checked + "\" ShowFullScreen=\"" + chkShowFullScreen.Checked + "\" EncryptImages=\"" + chkEncryptImages.Checked + "\" AskForPassword=\"" + chkAskForPassword.Checked + "\" AskForPasswordValue=\"" + Module.XmlEncode(Properties.Settings.Default.AskForPasswordValue) + "\" ProhibitCopyScreen=\"" + Properties.Settings.Default.AllowCopyScreen + "\" ExtendSlideshow=\"" + chkExtendVideoAudio.Checked + "\" GUID=\"" + GUID + "\" MaxViewTimes=\"" + Module.XmlEncode(MaxViewTimesString) + "\" MaxPrintTimes=\"" + Module.XmlEncode(MaxPrintTimesString) + "\" MaxViewTime=\"" + Module.XmlEncode(MaxReadingString) + "\" ExpireAfter=\"" + Module.XmlEncode(ExpireAfterTimeString) + "\" ViewDateFrom=\"" + Module.XmlEncode(ViewDateFrom) + "\" ViewDateTo=\"" + Module.XmlEncode(ViewDateTo) + "\" ViewTimeFrom=\"" + Module.XmlEncode(ViewTimeFrom) + "\" ViewTimeTo=\"" + Module.XmlEncode(ViewTimeTo) + "\" ViewUserNames=\"" + Module.XmlEncode(Usernames) + "\" ViewDomainNames=\"" + Module.XmlEncode(Domainnames) + "\" ViewComputerNames=\"" + Module.XmlEncode(ComputerNames) + "\" ViewMachineSignatures=\"" + Module.XmlEncode(Signatures) + "\" MessageOnStart=\"" + Module.XmlEncode(Properties.Settings.Default.MessageOnStart)+ "\" MessageOnExit=\"" + Module.XmlEncode(Properties.Settings.Default.MessageOnExit)+ "\" AboutBoxText=\"" + Module.XmlEncode(Properties.Settings.Default.AboutBoxText) + "\" WindowTitle=\"" + Module.XmlEncode(Properties.Settings.Default.WindowTitle)+"\" HasSplashScreen=\"" + Properties.Settings.Default.ShowSplashScreen +"\" SplashScreenText=\"" +Module.XmlEncode(Properties.Settings.Default.SplashScreenText)+"\" SplashScreenTextColor=\"" + Properties.Settings.Default.SplashScreenTextColor.R.ToString("D3") + "-" + Properties.Settings.Default.SplashScreenTextColor.G.ToString("D3") + "-" + Properties.Settings.Default.SplashScreenTextColor.B.ToString("D3") + "\" SplashScreenBackColor=\"" + Properties.Settings.Default.SplashScreenBackColor.R.ToString("D3") + "-" + Properties.Settings.Default.SplashScreenBackColor.G.ToString("D3") + "-" + Properties.Settings.Default.SplashScreenBackColor.B.ToString("D3") + "\" AllowDrawing=\"" + Properties.Settings.Default.AllowDrawing + "\" AllowExportImages=\"" + Properties.Settings.Default.AllowExportImages + "\" AllowPrinting=\"" + Properties.Settings.Default.AllowPrinting + "\" AllowSaveImage=\"" + Properties.Settings.Default.AllowSaveImage + "\" AllowViewDocumentProperties=\"" + Properties.Settings.Default.AllowViewDocumentProperties + "\" AllowFullscreen=\"" + Properties.Settings.Default.AllowFullscreen + "\" />";
            project += "<DocProperties>";
            // One DocProperty element is written for each metadata pair, with key and value
            // XML-encoded. An empty dictionary leaves an empty DocProperties element.
            foreach (KeyValuePair<string, string> kvp in dictMetadata)
            {
                project += "<DocProperty name=\"" + Module.XmlEncode(kvp.Key) + "\" value=\"" + Module.XmlEncode(kvp.Value) + "\" />";
            }
            project += "</DocProperties>";


            project += "<Exceptions>";
            project += "</Exceptions>";
            project += "</Project>";

            // Replaces any existing file at filepath with the whole XML string.
            System.IO.File.WriteAllText(filepath, project);


            // Saving here keeps the user's current choices for the next session, and it happens
            // every time a project is written.
            Properties.Settings.Default.Save();


            return project;
        }

        /// <summary>
        /// Copies the state of the form's controls into application settings and into the fields
        /// cmbOutputDirText and txtEXEFilenameText. The worker and WriteProjectFile read those
        /// copies, so this must run before bwConvertToEXE starts.
        /// </summary>
        private void SaveVariables()
        {
            cmbOutputDirText = cmbOutputDir.Text;
            txtEXEFilenameText = txtEXEFilename.Text;

            Properties.Settings.Default.StayDuration = nudStayDuration.Value;
            Properties.Settings.Default.ImageTransition = cmbImageTransition.SelectedIndex;
            Properties.Settings.Default.LoopBackgroundMusic = chkLoopBackgroundMusic.Checked;
            Properties.Settings.Default.BackgroundMusic = cmbBackgroundMusic.Text;
            Properties.Settings.Default.ImageAlign = cmbImageAlign.SelectedIndex;
            Properties.Settings.Default.SizeMode = cmbSizeMode.SelectedIndex;
            Properties.Settings.Default.EffectDuration = nudEffectDuration.Value;
            Properties.Settings.Default.ExtendVideoAudio = chkExtendVideoAudio.Checked;
            Properties.Settings.Default.BackgroundMusicVolume = cmbVolume.Text;
            Properties.Settings.Default.RotateImageEXIF = chkRotateEXIF.Checked;
            Properties.Settings.Default.ShowFullScreen = chkShowFullScreen.Checked;
            Properties.Settings.Default.AskForPassword = chkAskForPassword.Checked;
            Properties.Settings.Default.EncryptImages = chkEncryptImages.Checked;
            // The setting stores the inverse of the checkbox: it is true when screen copying is
            // not allowed. It is written out as ProhibitCopyScreen.
            Properties.Settings.Default.AllowCopyScreen = !chkAllowCopyScreen.Checked;

            // The numeric up-down values are decimals, and the cast to int drops any fractional
            // part.
            Properties.Settings.Default.MaxPrintTimesValue = (int)nudMaximumPrintTimes.Value;
            Properties.Settings.Default.MaxViewTimesValue = (int)nudMaximumViewTimes.Value;

            Properties.Settings.Default.MaxReadingHours = (int)nudMaxReadingHours.Value;
            Properties.Settings.Default.MaxReadingMinutes = (int)nudMaxReadingMinutes.Value;
            Properties.Settings.Default.MaxReadingSeconds = (int)nudMaxReadingSeconds.Value;

            

            Properties.Settings.Default.MaxPrintTimes = chkMaximumPrintTimes.Checked;
            Properties.Settings.Default.MaxViewTimes = chkMaximumViewTimes.Checked;
            Properties.Settings.Default.MaxReading = chkMaximumReadingTime.Checked;



            Properties.Settings.Default.ExpireAfterTime = chkExpireAfter.Checked;
            Properties.Settings.Default.ExpireAfterTimeDays = (int)nudExpireAfterDays.Value;
            Properties.Settings.Default.ExpireAfterTimeHours = (int)nudExpireAfterHours.Value;
            Properties.Settings.Default.ExpireAfterTimeMinutes = (int)nudExpireAfterMinutes.Value;
            Properties.Settings.Default.ExpireAfterTimeSeconds = (int)nudExpireAfterSeconds.Value;

            Properties.Settings.Default.ViewComputerNamesValue = txtViewComputerNames.Text ;
            Properties.Settings.Default.ViewUserNamesValue = txtViewUsernames.Text ;
            Properties.Settings.Default.ViewDomainNamesValue = txtViewDomainNames.Text ;

            Properties.Settings.Default.ViewDomainNames = chkViewDomainNames.Checked;
            Properties.Settings.Default.ViewUserNames = chkViewUsernames.Checked;
            Properties.Settings.Default.ViewComputerNames = chkViewComputerNames.Checked;

         

            Properties.Settings.Default.AboutBoxText = txtAboutBox.Text;
            Properties.Settings.Default.WindowTitle = txtWindowTitle.Text;

            Properties.Settings.Default.MessageOnExit = txtMessageExit.Text;
            Properties.Settings.Default.MessageOnStart = txtMessageStart.Text;


            Properties.Settings.Default.ShowSplashScreen = chkShowSplashScreen.Checked;
            Properties.Settings.Default.SplashScreenText = txtSplashScreenText.Text;

            Properties.Settings.Default.SplashScreenBackColor = btnSplashScreenBackColor.BackColor;
            Properties.Settings.Default.SplashScreenTextColor = btnSplashScreenFontColor.BackColor;

            Properties.Settings.Default.ViewDateFrom = dpViewFromDate.Checked;

            
            Properties.Settings.Default.ViewMachineSignatures = chkViewMachineSignature.Checked;
            Properties.Settings.Default.ViewMachineSignaturesValue = txtViewMachineSignatures.Text;

            // The start date is stored at 00:00:00 and the end date at 23:59:59, so the whole last
            // day counts: picking the 5th as the end gives the 5th at 23:59:59. An unchecked
            // picker leaves the old stored value, but its flag is false, so WriteProjectFile
            // ignores it.
            if (dpViewFromDate.Checked)
            {
                Properties.Settings.Default.ViewDateFromValue = new DateTime(dpViewFromDate.Value.Year, dpViewFromDate.Value.Month, dpViewFromDate.Value.Day, 0, 0, 0);
            }

            if (dpViewToDate.Checked)
            {
                Properties.Settings.Default.ViewDateToValue = new DateTime(dpViewToDate.Value.Year, dpViewToDate.Value.Month, dpViewToDate.Value.Day, 23, 59, 59);
            }

            Properties.Settings.Default.ViewDateTo = dpViewToDate.Checked;


            Properties.Settings.Default.AllowDrawing = chkAllowDrawing.Checked;
            Properties.Settings.Default.AllowExportImages = chkAllowExportImages.Checked;
            Properties.Settings.Default.AllowPrinting = chkAllowPrint.Checked;

            Properties.Settings.Default.AllowSaveImage = chkAllowSaveImage.Checked;
            Properties.Settings.Default.AllowViewDocumentProperties = chkAllowViewDocumentProperties.Checked;
            Properties.Settings.Default.AllowFullscreen = chkAllowViewFullscreen.Checked;
            

            Properties.Settings.Default.ViewTimeFrom = dpViewFromTime.Checked;
            Properties.Settings.Default.ViewTimeTo = dpViewToTime.Checked;


            // Time values are stored even when their pickers are unchecked. The ViewTimeFrom and
            // ViewTimeTo flags decide whether they are used.
            Properties.Settings.Default.ViewTimeFromValue = dpViewFromTime.Value;
            Properties.Settings.Default.ViewTimeToValue  = dpViewToTime.Value;

            Properties.Settings.Default.EXEFilename = txtEXEFilename.Text;

            // The password is stored only in encrypted form, and that encrypted text is what
            // WriteProjectFile puts in AskForPasswordValue. An empty box clears it.
            string password = txtAskForPassword.Text;
            
            if (password != String.Empty)
            {
                Properties.Settings.Default.AskForPasswordValue = EncryptHelper.EncryptString(password, "RESTRICTIONS_KEY_PLACEHOLDER");
            }
            else
            {
                Properties.Settings.Default.AskForPasswordValue = "";
            }

            Properties.Settings.Default.WatermarkLogoFilepath = txtWatermarkImage.Text;
            Properties.Settings.Default.WatermarkLogoWidth = (int)nudWatermarkWidth.Value;
            Properties.Settings.Default.WatermarkLogoHeight = (int)nudWatermarkHeight.Value;
            Properties.Settings.Default.WatermarkLogoOffsetX = (int)nudWatermarkOffsetX.Value;
            Properties.Settings.Default.WatermarkLogoOffsetY = (int)nudWatermarkOffsetY.Value;
            Properties.Settings.Default.WatermarkLogoOpacity = (int)nudWatermarkOpacity.Value;

            Properties.Settings.Default.LogoOffsetX = (int)nudLogoOffsetX.Value;
            Properties.Settings.Default.LogoOffsetY = (int)nudLogoOffsetY.Value;

            Properties.Settings.Default.LogoText = txtLogoText.Text;
            Properties.Settings.Default.UACAdmin = chkUACAdmin.Checked;
            Properties.Settings.Default.PreventModification = chkPreventModification.Checked;

            Properties.Settings.Default.ImageWidth = chkWidth.Checked;
            Properties.Settings.Default.ImageHeight = chkHeight.Checked;
            Properties.Settings.Default.ImageWidthValue = (int)nudWidth.Value;
            Properties.Settings.Default.ImageHeightValue = (int)nudHeight.Value;
        }

        /// <summary>
        /// Runs the conversion. It validates the inputs, saves the options, starts the worker and
        /// blocks with a message pump until the worker is done. The finally block always re-enables
        /// the form, but it only reports results when the worker actually ran.
        /// </summary>
        public void tsbConvertToEXE_Click(object sender, EventArgs e)
        {
            bool converted = false;
            try
            {
                if (dgFiles.Rows.Count == 0)
                {
                    Module.ShowMessage("Please add a Document first !");
                    return;
                }

                // Make sure output folder exists
                if (!(cmbOutputDir.Text.Trim() == TranslateHelper.Translate("Same Folder of Document")) && !cmbOutputDir.Text.StartsWith(TranslateHelper.Translate("Subfolder") + " : "))
                {
                    // Only a literal folder path is created here. The translated "Same Folder of
                    // Document" and "Subfolder : " choices depend on each document, so the worker
                    // resolves them.
                    if (!System.IO.Directory.Exists(cmbOutputDir.Text))
                    {
                        try
                        {
                            System.IO.Directory.CreateDirectory(cmbOutputDir.Text);
                        }
                        catch
                        {
                            Module.ShowMessage("Please specify a valid Output Folder !");
                            return;
                        }
                    }
                }

                // Rejects blank output text with the same message as an uncreatable folder.
                if (cmbOutputDir.Text.Trim() == String.Empty)
                {
                    Module.ShowMessage("Please specify a valid Output Folder !");
                    return;
                }

                Properties.Settings.Default.KeepCreationDate = chkKeepCreationDate.Checked;
                Properties.Settings.Default.KeepLastModificationDate = chkKeepLastModificationDate.Checked;
                Properties.Settings.Default.ShowMessageOnSucess = showMessageOnSucessToolStripMenuItem.Checked;

                // Clears the state shared with the worker before every run, so nothing from a
                // previous run is reported.
                FirstOutputDocument = "";

                OperationStopped = false;
                OperationPaused = false;

                SaveVariables();

                // The bar's maximum is the row count, and the worker adds one tick for each
                // finished document, whether it succeeded or failed.
                frmProgress frm = new frmProgress();
                frm.progressBar1.Maximum = dgFiles.Rows.Count;
                frm.progressBar1.Value = 0;
                frm.timTime.Enabled = true;

                Err = "";


                this.Cursor = Cursors.WaitCursor;
                EnableDisableForm(false);

                if (!Module.IsCommandLine)
                {
                    frm.Show(this);

                }
                // This handler waits for the worker on the UI thread. Pumping messages lets
                // ProgressChanged updates and the pause and stop controls run while it waits.
                bwConvertToEXE.RunWorkerAsync();
                while (bwConvertToEXE.IsBusy)
                {
                    Application.DoEvents();
                }
                // Set only after the worker has run. The early returns above leave it false, so
                // the finally block shows no result for them.
                converted = true;


                if (Module.LimitReached)
                {
                    frmPleaseBuy frm3 = new frmPleaseBuy();
                    frm3.ShowDialog(this);
                }
            }
            finally
            {
                // Closes the progress window if it still exists, including when an exception is
                // thrown.
                if (!Module.IsCommandLine)
                {
                    if (frmProgress.Instance != null)
                        if (!frmProgress.Instance.IsDisposed)
                        {
                            frmProgress.Instance.Close();
                        }
                }



                EnableDisableForm(true);
                this.Cursor = null;


                // After an early return there is no result to report.
                if (converted)
                {
                    // A stop takes priority over errors, and errors take priority over the success
                    // message. In command-line mode errors go to Module.ShowError instead of a
                    // dialog.
                    if (OperationStopped)
                    {
                        Module.ShowMessage("Operation Stopped !");
                    }
                    else if (Err != String.Empty)
                    {
                        if (!Module.IsCommandLine)
                        {
                            frmMessage frmErrors = new frmMessage();
                            frmErrors.lblMsg.Text = TranslateHelper.Translate("Operation completed with Errors !");
                            frmErrors.txtMsg.Text = Err;
                            frmErrors.ShowDialog(this);
                        }
                        else
                        {
                            Module.ShowError(Err);
                        }
                    }
                    else
                    {
                        if (Properties.Settings.Default.ShowMessageOnSucess == true)
                        {
                            Module.ShowMessage("Operation completed successfully !");
                        }
                    }


                    if (!Module.IsCommandLine)
                    {
                        // Emails FirstOutputDocument when the mail dialog is confirmed. This
                        // handler cleared that field before the run.
                        if (chkEmailSlideshow.Checked)
                        {

                            frmMailMessage frmMail = new frmMailMessage();

                            if (frmMail.ShowDialog(this) == DialogResult.OK)
                            {
                                MailMessage.SendEmailMessage(FirstOutputDocument, frmMail.txtFrom.Text, frmMail.txtTo.Text, frmMail.txtBody.Text, frmMail.txtSubject.Text);
                            }

                        }

                        if (exploreFirstOutputDocumentToolStripMenuItem.Checked)
                        {
                            // Opens Explorer only when FirstOutputDocument names a file that
                            // exists. An empty path fails the check.
                            if (System.IO.File.Exists(FirstOutputDocument))
                            {
                                ExploreOnFinish();
                            }
                        }
                    }


                }
            }
        }

        /// <summary>
        /// Opens Explorer with the first output file selected. For C:\out\a.exe the arguments are
        /// /e, /select, "C:\out\a.exe".
        /// </summary>
        private void ExploreOnFinish()
        {
            string filepath = FirstOutputDocument;

            //Start explorer with filepath as an argument
            string argument = String.Format("/e, /select, \"{0}\"", filepath);

            var si = new ProcessStartInfo();
            si.FileName = "explorer";
            si.UseShellExecute = true;
            si.Arguments = argument;

            Process.Start(si);
        }

        /// <summary>
        /// Converts the grid rows one at a time. A failing document adds a line to Err, and the
        /// loop moves on to the next row.
        /// </summary>
        private void bwConvertToEXE_DoWork(object sender, DoWorkEventArgs e)
        {

            // If a stop or cancel is already requested, the worker does nothing and sends no
            // progress.
            if (OperationStopped || bwConvertToEXE.CancellationPending)
            {

            }
            else
            {
                int i = 0;

                while (i < dgFiles.Rows.Count)
                {
                    // Pause holds the batch before the next file, and Stop ends it there.
                    while (OperationPaused && !OperationStopped)
                    {
                        Application.DoEvents();
                    }
                    // Checked again after a pause, so a stop issued during the pause takes effect
                    // before the next file starts.
                    if (OperationStopped || bwConvertToEXE.CancellationPending) break;

                    try
                    {

                        string fp = dgFiles.Rows[i].Cells["colFullFilePath"].Value.ToString();

                        FileInfo fi = new FileInfo(fp);

                        DateTime creationTime = fi.CreationTime;
                        DateTime lastModifiedTime = fi.LastWriteTime;

                        string pass = dgFiles.Rows[i].Cells["colPassword"].Value.ToString();

                        // Progress code -1 announces the file that is starting. Code -2 counts one
                        // finished document.
                        bwConvertToEXE.ReportProgress(-1, Path.GetFileName(fp));

                        // Each document gets a new temporary folder named with a GUID, and it is
                        // shared through Module.TempFolder.
                        Module.TempFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
                        if (!Directory.Exists(Module.TempFolder))
                        {
                            Directory.CreateDirectory(Module.TempFolder);
                        }



                        string OUTPUTFP = "";
                        string basedir = "";

                        string dir = cmbOutputDirText;

                        // Works out the output folder. "Subfolder : exe" with C:\docs\a.pdf gives
                        // C:\docs\exe. With folder structure kept and root C:\docs, the file
                        // C:\docs\sub\a.pdf goes to a "sub" folder under the output folder.
                        if (dir.Trim() == TranslateHelper.Translate("Same Folder of Document"))
                        {
                            basedir = Path.GetDirectoryName(fp);
                        }
                        else if (dir.StartsWith(TranslateHelper.Translate("Subfolder") + " : "))
                        {
                            // The prefix is translated, so its length is measured at run time
                            // instead of being fixed.
                            int prefixLength = (TranslateHelper.Translate("Subfolder") + " : ").Length;

                            string sdir = dir.Substring(prefixLength);
                            basedir = Path.GetDirectoryName(fp) + "\\" + sdir;
                        }
                        else
                        {
                            basedir = dir;

                            // Keep Folder Structure puts the document's folder, relative to the
                            // folder it was added with, under the output folder.
                            string rootfolder = ((DataRowView)dgFiles.Rows[i].DataBoundItem)["rootfolder"].ToString();
                            if (keepFolderStructureToolStripMenuItem.Checked && rootfolder != string.Empty)
                            {
                                // The leading separators are trimmed so Path.Combine gets a
                                // relative part. A rooted second part would replace dir entirely.
                                basedir = Path.Combine(dir, Path.GetDirectoryName(fp.Substring(rootfolder.Length)).TrimStart('\\', '/'));
                            }
                        }

                        // CreateDirectory does nothing when the folder already exists, so this is
                        // safe to call for every document.
                        Directory.CreateDirectory(basedir);


                        // [FILENAME] in the pattern is replaced with the document's name without
                        // its extension: "[FILENAME]_show" with report.pdf gives report_show.exe,
                        // or report_show.zip when zip output is checked.
                        string filename = txtEXEFilenameText.Replace("[FILENAME]", Path.GetFileNameWithoutExtension(fp)) + ".exe";

                        if(chkZIPSlideshow.Checked)
                        {
                            filename = txtEXEFilenameText.Replace("[FILENAME]", Path.GetFileNameWithoutExtension(fp)) + ".zip";
                        }

                        InputFilepath = fp;


                        // Extracts page images using the row's password. The document's metadata
                        // replaces dictMetadata, which the project XML later reads.
                        PDFImageExtractor pdfie = new PDFImageExtractor();
                        pdfie.ExtractImages(fp, pass, "");

                        dictMetadata = pdfie.dictMetadata;

                        OUTPUTFP = Path.Combine(basedir, filename);


                        CreateEXESlideshow(OUTPUTFP, pdfie.ExtractedFilepaths);

                        // The source file's dates are copied onto the output only if the output
                        // file exists and the matching option is on.
                        if(File.Exists(OUTPUTFP))
                        {
                            FileInfo fio = new FileInfo(OUTPUTFP);
                            if (Properties.Settings.Default.KeepCreationDate == true)
                            {
                                fio.CreationTime = creationTime;
                            }

                            if (Properties.Settings.Default.KeepLastModificationDate == true)
                            {
                                fio.LastWriteTime = lastModifiedTime;
                            }

                           

                        }

                        


                    }
                    catch
                    {
                        // Any exception in this document's steps adds its path and a blank line to
                        // Err. The loop then goes on to the next row.
                        string fp = dgFiles.Rows[i].Cells["colFullFilePath"].Value.ToString();
                        Err += TranslateHelper.Translate("Error could not Convert to EXE Document") + " : " + fp + Environment.NewLine;
                        Err += Environment.NewLine;
                    }

                    // A tick is sent even after a failure, so the bar reaches the row count.
                    bwConvertToEXE.ReportProgress(-2, "");

                    i++;
                }

                // This extra tick after the loop cannot push the bar past its maximum, because
                // ProgressChanged checks the value before it increments.
                bwConvertToEXE.ReportProgress(-2, "");

            }
        }

        private void bwExtractImages2_DoWork(object sender, DoWorkEventArgs e)
        {
        }

        /// <summary>
        /// Runs on the UI thread and updates the progress window. Code -1 shows the current file
        /// and code -2 advances the bar. Any other code is ignored.
        /// </summary>
        private void bwConvertToEXE_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage == -1)
            {
                frmProgress.Instance.lblOutputFile.Text = Path.GetFileName(e.UserState.ToString());
                // The bar counts finished documents, so the current document is the bar's value
                // plus one: with 2 of 5 done, it shows "3 / 5".
                frmProgress.Instance.lblFileNumber.Text = (frmProgress.Instance.progressBar1.Value + 1).ToString() + " / " + frmProgress.Instance.progressBar1.Maximum.ToString();
            }
            else if (e.ProgressPercentage == -2)
            {
                try
                {
                    // Keeps the value at or below Maximum, and any exception from the update is
                    // ignored.
                    if (frmProgress.Instance.progressBar1.Value < frmProgress.Instance.progressBar1.Maximum)
                    {
                        frmProgress.Instance.progressBar1.Value++;
                    }
                }
                catch
                {
                }
            }
            else
            {

            }
        }
        
        /// <summary>
        /// Returns true when the two files have the same length and their 1024-byte blocks match.
        /// It returns false if existingfp is missing, if the lengths differ, if existingfp runs out
        /// before filepath does, or if a read throws.
        /// </summary>
        private bool IsFileTheSame(string filepath, string existingfp)
        {
            if (!File.Exists(existingfp))
                return false;

            FileInfo fileInfo = new FileInfo(filepath);

            FileInfo fileInfoSameFile =  new FileInfo(existingfp);


            // Comparing lengths first avoids reading files that cannot match.
            if (fileInfo.Length != fileInfoSameFile.Length)
            {
                return false;
            }

            using (FileStream fsOriginal = File.OpenRead(filepath))
            {
                using(FileStream fsSameFile =  File.OpenRead(existingfp))
                {
                    try
                    {
                        byte[] bufferOriginal = new byte[1024];
                         byte[] bufferSameFile = new byte[1024];

                        while (fsOriginal.Read(bufferOriginal, 0, bufferOriginal.Length) > 0)
                        {

                            int sfLength = fsSameFile.Read(bufferSameFile, 0, bufferSameFile.Length);

                            if (sfLength > 0)
                            {
                                for (int i = 0; i < bufferOriginal.Length; i++)
                                {
                                    if (bufferOriginal[i] != bufferSameFile[i])
                                    {
                                        return false;
                                    }
                                }

                            }
                            else
                            {
                                return false;
                            }
                        }

                    }
                    catch
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        private void bwConvertToEXE_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

        }

        /// <summary>
        /// Opens the selected document with its shell association, and does nothing when no row is
        /// current.
        /// </summary>
        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dgFiles.CurrentRow == null) return;

            DataRowView drv = (DataRowView)dgFiles.CurrentRow.DataBoundItem;

            DataRow dr = drv.Row;
            string file = dr["fullfilepath"].ToString();

            Process.Start(file);
        }

        /// <summary>
        /// Shows the selected document selected in Explorer, using the same arguments as
        /// ExploreOnFinish.
        /// </summary>
        private void exploreToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DataRowView drv = (DataRowView)dgFiles.CurrentRow.DataBoundItem;

            DataRow dr = drv.Row;
            string filepath = dr["fullfilepath"].ToString();

            //Start explorer with filepath as an argument
            string argument = String.Format("/e, /select, \"{0}\"", filepath);

            var si = new ProcessStartInfo();
            si.FileName = "explorer";
            si.UseShellExecute = true;
            si.Arguments = argument;

            Process.Start(si);
        }

        /// <summary>
        /// Puts the full path of the current row on the clipboard as text, after clearing the
        /// clipboard.
        /// </summary>
        private void copyFullFilePathToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DataRowView drv = (DataRowView)dgFiles.CurrentRow.DataBoundItem;

            DataRow dr = drv.Row;
            string filepath = dr["fullfilepath"].ToString();

            Clipboard.Clear();
            Clipboard.SetText(filepath);
        }

        /// <summary>
        /// A right-click on a cell makes that cell current, so the menu acts on the row under the
        /// pointer. The menu is cancelled when no row is current.
        /// </summary>
        private void cmsFiles_Opening(object sender, CancelEventArgs e)
        {
            // The mouse position is in screen coordinates, so it is converted to grid coordinates
            // before the hit test.
            Point p = dgFiles.PointToClient(new Point(Control.MousePosition.X, Control.MousePosition.Y));
            DataGridView.HitTestInfo htInfo = dgFiles.HitTest(p.X, p.Y);
            if (htInfo.Type == DataGridViewHitTestType.Cell)
            {
                dgFiles.CurrentCell = dgFiles.
                    Rows[htInfo.RowIndex].Cells[htInfo.ColumnIndex];
            }

            if (dgFiles.CurrentRow == null)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Opens the options dialog as a modal window.
        /// </summary>
        private void outputFilenamePatternToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmOptions frm = new frmOptions();
            frm.ShowDialog();
        }

        /// <summary>
        /// Accepts only file drops. Any other dragged data gets no effect.
        /// </summary>
        private void dgFiles_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false) == true)
            {
                e.Effect = DragDropEffects.All;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Sets the Copy effect when the drag source allows copying. Otherwise this handler leaves
        /// the effect unchanged.
        /// </summary>
        private void dgFiles_DragOver(object sender, DragEventArgs e)
        {
            if ((e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy)
            {
                e.Effect = DragDropEffects.Copy;
            }
        }
    }
}
