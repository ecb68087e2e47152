/*
 * Fills and manages the main window: adding PDF files and folders to the bound file table,
 * restoring the option controls and window bounds from the application settings, and building and
 * switching the language menu. SetupOnLoad is the central step; frmMain_Load runs it, and
 * ChangeLanguage runs it again after recreating the controls. While it copies settings into the
 * controls, it keeps InSetupOnLoad true. AddVisual, AddFolder and the one-argument AddFile all end
 * in the four-argument AddFile, which appends one row to the shared DataTable dt. The remaining
 * handlers open web pages and dialogs and confirm the exit.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;
using System.Xml;
using System.Diagnostics;

namespace PDFToEXEConverter
{
    public partial class frmMain : CustomForm
    {
        /// <summary>
        /// Appends one row for the file to dt, which is bound to dgFiles. The size is in whole
        /// kilobytes by integer division, so 1536 bytes shows as "1KB" and anything under 1024
        /// bytes shows as "0KB". The file type is not checked here; AddFolder and the one-argument
        /// AddFile filter PDFs before calling it. It returns true on every path that does not
        /// throw, and FileInfo.Length throws for a missing file.
        /// </summary>
        public bool AddFile(string filepath, string password, string rootfolder)
        {
            DataRow dr = dt.NewRow();
            FileInfo fo = new FileInfo(filepath);
            long sizekb = fo.Length / 1024;

            dr["filename"] = fo.Name;
            dr["fullfilepath"] = filepath;
            dr["sizekb"] = sizekb.ToString() + "KB";
            // LastWriteTime is formatted with the current culture, so the text in this column
            // depends on the machine's regional settings.
            dr["filedate"] = fo.LastWriteTime.ToString();
            // Records the folder the file was added under: the scanned folder for AddFolder, or
            // the file's own directory for the one-argument AddFile.
            dr["rootfolder"] = rootfolder;

            // An empty password leaves the column as DBNull rather than an empty string, so the
            // grid shows a blank cell.
            if (password != string.Empty)
            {
                dr["password"] = password;
            }

            dt.Rows.Add(dr);

            return true;
        }

        /// <summary>
        /// Adds the folder with no password and then records its absolute path in the
        /// recent-folders list; the recent entry is added even when the folder held no PDF.
        /// </summary>
        public void AddFolder(string folder_path)
        {
            AddFolder(folder_path, "");
            RecentFilesHelper.AddRecentFolder(Path.GetFullPath(folder_path));
        }

        /// <summary>
        /// Collects the folder's files and adds each one that Module.IsPDFDocument accepts. In
        /// interactive mode it asks whether to recurse, but only when the folder has
        /// subdirectories. With SilentAdd true it never prompts and always recurses. Every added
        /// row stores folder_path as its root folder, including files found in subdirectories.
        /// </summary>
        public void AddFolder(string folder_path, string password)
        {
            string[] filepaths = null;

            if (SilentAdd == false)
            {
                // A folder without subdirectories skips the question, since recursing would find
                // nothing more.
                if (Directory.GetDirectories(folder_path).Length != 0)
                {
                    DialogResult dr = Module.ShowQuestionDialog("Would you like to add also Subdirectories ?", TranslateHelper.Translate("Add Subdirectories ?"));

                    if (dr == DialogResult.Yes)
                    {
                        filepaths = Directory.GetFiles(folder_path, "*.*", SearchOption.AllDirectories);
                    }
                    else
                    {
                        filepaths = Directory.GetFiles(folder_path, "*.*", SearchOption.TopDirectoryOnly);
                    }
                }
                else
                {
                    filepaths = Directory.GetFiles(folder_path, "*.*", SearchOption.TopDirectoryOnly);
                }
            }
            else
            {
                filepaths = Directory.GetFiles(folder_path, "*.*", SearchOption.AllDirectories);
            }
            // The wait cursor covers only the filtering loop; the directory scans above run before
            // it, so an exception there leaves the cursor as it was.
            try
            {
                this.Cursor = Cursors.WaitCursor;

                for (int f = 0; f < filepaths.Length; f++)
                {
                    string file = filepaths[f];

                    // Files are matched by IsPDFDocument rather than by the *.* pattern, so
                    // non-PDF files in the folder are skipped silently.
                    if (Module.IsPDFDocument(file) == true)
                    {
                        AddFile(filepaths[f], password, folder_path);
                    }
                }

            }
            finally { this.Cursor = null; }

        }

        /// <summary>
        /// Builds the title suffix from the two free-use flags and frmAbout.LDT. With neither flag
        /// set, an empty LDT gives the trial text and any other value gives the licensed text. If
        /// both flags are true, the personal-use text wins because that branch is tested first.
        /// Only the translated suffix is upper-cased; ApplicationTitle keeps its own case.
        /// </summary>
        private void SetTitle()
        {
            // main title
            string title = "";

            if (FreeForPersonalUse == false && FreeForPersonalAndCommercialUse == false)
            {
                if (frmAbout.LDT == string.Empty)
                {
                    title += " - " + TranslateHelper.Translate("Trial Version - Unlicensed - Please Buy !");

                }
                else
                {
                    title += " - " + TranslateHelper.Translate("Licensed Version");
                }
            }
            else if (FreeForPersonalUse == true)
            {
                title += " - " + TranslateHelper.Translate("Free for Personal Use Only - Please Donate !");
            }
            else if (FreeForPersonalAndCommercialUse == true)
            {
                title += " - " + TranslateHelper.Translate("Free for Personal and Commercial Use - Please Donate !");
            }


            this.Text = Module.ApplicationTitle + title.ToUpper();
        }

        /// <summary>
        /// Copies the stored settings into the menus and option controls, fills the combo boxes
        /// whose indexes the settings refer to, and restores the window bounds. It runs from
        /// frmMain_Load and again from ChangeLanguage after InitializeComponent has recreated the
        /// controls, so it serves both the first load and a rebuild. InSetupOnLoad stays true for
        /// the whole body and is cleared in the finally, even when the method returns early or
        /// throws.
        /// </summary>
        private void SetupOnLoad()
        {
            try
            {
                InSetupOnLoad = true;

                // SetTitle on the next line replaces this with the application title plus the
                // upper-cased suffix.
                this.Text = Module.ApplicationTitle;

                SetTitle();

                AddLanguageMenuItems();
                AdjustSizeLocation();

                this.keepFolderStructureToolStripMenuItem.Checked = Properties.Settings.Default.KeepFolderStructure;

                RecentFilesHelper.FillMenuRecentFile();
                RecentFilesHelper.FillMenuRecentFolder();
                RecentFilesHelper.FillMenuRecentImportList();

                this.buyToolStripMenuItem.Visible = frmPurchase.RenMove;

                // The price is appended only when the menu text does not already end with it, so
                // running this again on the same menu item never adds it twice.
                if (Properties.Settings.Default.Price != string.Empty)
                {
                    if (this.buyApplicationToolStripMenuItem.Text.EndsWith(Properties.Settings.Default.Price) == false)
                    {
                        this.buyApplicationToolStripMenuItem.Text += " " + Properties.Settings.Default.Price;
                    }
                }

                this.exploreFirstOutputDocumentToolStripMenuItem.Checked = Properties.Settings.Default.ExploreDocumentOnFinish;

                // Transition names are added untranslated, unlike the size and alignment lists
                // below. The stored ImageTransition setting is an index into this list, so
                // inserting or reordering entries changes which transition a saved setting
                // selects.
                this.cmbImageTransition.Items.Add("Crossfade");
                this.cmbImageTransition.Items.Add("FadeIn FadeOut");
                this.cmbImageTransition.Items.Add("ZoomIn ZoomOut");
                this.cmbImageTransition.Items.Add("Slide Random");

                this.cmbImageTransition.Items.Add("Curtain");
                this.cmbImageTransition.Items.Add("Horizontal Curtain");
                this.cmbImageTransition.Items.Add("Inverted Curtain");
                this.cmbImageTransition.Items.Add("Inverted Horizontal Curtain");

                this.cmbImageTransition.Items.Add("Slide Left");
                this.cmbImageTransition.Items.Add("Slide Right");
                this.cmbImageTransition.Items.Add("Slide Top");
                this.cmbImageTransition.Items.Add("Slide Bottom");
                this.cmbImageTransition.Items.Add("Slide Top Left");
                this.cmbImageTransition.Items.Add("Slide Bottom Right");
                this.cmbImageTransition.Items.Add("Slide Top Right");
                this.cmbImageTransition.Items.Add("Slide Bottom Left");

                this.cmbImageTransition.Items.Add("Zoom Top Left");
                this.cmbImageTransition.Items.Add("Zoom Top Right");
                this.cmbImageTransition.Items.Add("Zoom Top Center");
                this.cmbImageTransition.Items.Add("Zoom Bottom Left");
                this.cmbImageTransition.Items.Add("Zoom Bottom Right");
                this.cmbImageTransition.Items.Add("Zoom Bottom Center");
                this.cmbImageTransition.Items.Add("Zoom Middle Left");
                this.cmbImageTransition.Items.Add("Zoom Middle Right");
                this.cmbImageTransition.Items.Add("Zoom Middle Center");

                this.cmbImageTransition.Items.Add("Zoom Random");

                this.cmbImageTransition.Items.Add("None");
                // The 26 entries above occupy indexes 0 to 25, so None is recorded as 26 and the
                // arrow variant below as 27.
                this.NoneImageTransition = this.cmbImageTransition.Items.Count - 1;

                this.cmbImageTransition.Items.Add("None - Use Arrows to Move");

                this.NoneArrowsImageTransition = this.cmbImageTransition.Items.Count - 1;

                // NumericUpDown.Value throws ArgumentOutOfRangeException when a stored value is
                // outside the control's Minimum and Maximum, and SelectedIndex does the same for
                // an index above 27. Either exception ends the rest of this setup.
                this.nudStayDuration.Value = Properties.Settings.Default.StayDuration;
                this.cmbImageTransition.SelectedIndex = Properties.Settings.Default.ImageTransition;

                this.chkLoopBackgroundMusic.Checked = Properties.Settings.Default.LoopBackgroundMusic;
                // Text is set before the recent entries are added, so the current file shows even
                // when it is not one of them.
                this.cmbBackgroundMusic.Text = Properties.Settings.Default.BackgroundMusic;

                // fill all last used background music
                string[] splitstr = new string[] { "|||" };

                // The recent music paths are stored as one string separated by "|||". With
                // StringSplitOptions.None, empty pieces are kept: an empty setting adds one blank
                // item, and "a|||b" adds "a" and "b".
                string[] musicitems = Properties.Settings.Default.LastBackgroundMusic.Split(splitstr, StringSplitOptions.None);

                for (int b = 0; b < musicitems.Length; b++)
                {
                    this.cmbBackgroundMusic.Items.Add(musicitems[b]);
                }



                // 0 chooses the build from the operating system, 1 forces 64-bit and 2 forces
                // 32-bit; any other value leaves the FFmpeg choice untouched. The menu click
                // handlers are called directly with null arguments, so they must work with a null
                // sender and event args.
                if (Properties.Settings.Default.FFMPEG64Bit == 0) // automatically set the 64bit or 32bit mode (depending on the OS)
                {
                    // set the FFMPEG to 64bit or 32bit depending on the OS
                    if (Module.IsWindows64Bit == true)
                    {
                        // 64bit Architecture
                        this.useFFMPEG64bitToolStripMenuItem_Click(null, null);
                    }
                    else
                    {
                        this.useFFMPEG32bitToolStripMenuItem_Click(null, null);
                    }
                }
                else if (Properties.Settings.Default.FFMPEG64Bit == 1) // user has opted for 64bit
                {
                    this.useFFMPEG64bitToolStripMenuItem_Click(null, null);
                }
                else if (Properties.Settings.Default.FFMPEG64Bit == 2) // user has opted for 32bit
                {
                    this.useFFMPEG32bitToolStripMenuItem_Click(null, null);
                }

                // The stored SizeMode is an index, 0 Zoom, 1 As Is and 2 Stretch, so translating
                // the captions does not change which mode is selected.
                this.cmbSizeMode.Items.Add(TranslateHelper.Translate("Zoom"));
                this.cmbSizeMode.Items.Add(TranslateHelper.Translate("As Is"));
                this.cmbSizeMode.Items.Add(TranslateHelper.Translate("Stretch"));
                this.cmbSizeMode.SelectedIndex = Properties.Settings.Default.SizeMode;

                this.cmbImageAlign.Items.Add(TranslateHelper.Translate("Middle Center"));
                this.cmbImageAlign.Items.Add(TranslateHelper.Translate("Top Left"));
                this.cmbImageAlign.Items.Add(TranslateHelper.Translate("Top Center"));
                this.cmbImageAlign.Items.Add(TranslateHelper.Translate("Top Right"));
                this.cmbImageAlign.Items.Add(TranslateHelper.Translate("Middle Left"));
                this.cmbImageAlign.Items.Add(TranslateHelper.Translate("Middle Right"));
                this.cmbImageAlign.Items.Add(TranslateHelper.Translate("Bottom Left"));
                this.cmbImageAlign.Items.Add(TranslateHelper.Translate("Bottom Center"));
                this.cmbImageAlign.Items.Add(TranslateHelper.Translate("Bottom Right"));
                // ImageAlign indexes follow the order added above, from 0 Middle Center and 1 Top
                // Left through 8 Bottom Right.
                this.cmbImageAlign.SelectedIndex = Properties.Settings.Default.ImageAlign;

                this.btnBackgroundColor.BackColor = Properties.Settings.Default.BackgroundColor;
                this.chkRotateEXIF.Checked = Properties.Settings.Default.RotateImageEXIF;
                this.nudEffectDuration.Value = Properties.Settings.Default.EffectDuration;
                this.chkExtendVideoAudio.Checked = Properties.Settings.Default.ExtendVideoAudio;
                this.chkZIPSlideshow.Checked = Properties.Settings.Default.ZIPPackage;

                // Volume choices come from the XML file at Module.VideoOptionsFile. If it cannot
                // be loaded, a message is shown and the method returns at once. The finally still
                // clears InSetupOnLoad, but the remaining controls are not set from settings, and
                // the logo, watermark and date steps after the try block are skipped.
                XmlDocument xmldoc = new XmlDocument();
                try
                {
                    xmldoc.Load(Module.VideoOptionsFile);
                }
                catch
                {
                    Module.ShowMessage("Error. Could not load Video Encoding Options File !");

                    return;
                }

                // SelectNodes("//Volume") matches Volume elements at any depth, in document order.
                XmlNodeList xmllist = xmldoc.SelectNodes("//Volume");

                // The empty first item gives a choice with no volume value. The stored
                // BackgroundMusicVolume is then applied as text, so it may also be a value that is
                // not in the list.
                cmbVolume.Items.Add("");

                for (int f = 0; f < xmllist.Count; f++)
                {
                    this.cmbVolume.Items.Add(xmllist[f].InnerText);
                }

                this.cmbVolume.Text = Properties.Settings.Default.BackgroundMusicVolume;

                this.chkEmailSlideshow.Checked = Properties.Settings.Default.EmailSlideshow;
                this.chkShowFullScreen.Checked = Properties.Settings.Default.ShowFullScreen;
                this.chkLoopSlideshow.Checked = Properties.Settings.Default.LoopSlideshow;


                // The password box hides its characters exactly when ShowAskForPassword is false,
                // and the checkbox on the next line mirrors the same setting.
                this.txtAskForPassword.UseSystemPasswordChar = (Properties.Settings.Default.ShowAskForPassword == false);
                this.chkShowPassword.Checked = Properties.Settings.Default.ShowAskForPassword;
                this.chkAskForPassword.Checked = Properties.Settings.Default.AskForPassword;
                string encpwd = Properties.Settings.Default.AskForPasswordValue;


                // The password is stored encrypted and is decrypted only when a stored value
                // exists, so an empty setting skips decryption entirely.
                if (encpwd != string.Empty)
                {
                    string pwd = EncryptHelper.DecryptString(encpwd, "RESTRICTIONS_KEY_PLACEHOLDER");
                    this.txtAskForPassword.Text = pwd;

                }

                this.chkEncryptImages.Checked = Properties.Settings.Default.EncryptImages;
                
                // The checkbox shows the negation of AllowCopyScreen: a stored true leaves it
                // unchecked.
                this.chkAllowCopyScreen.Checked = !Properties.Settings.Default.AllowCopyScreen;

                // SLIDESHOW LOGO SECTION
                this.txtLogoText.Text = Properties.Settings.Default.LogoText;
                this.btnLogoFontColor.BackColor = Properties.Settings.Default.LogoFontColor;

                // Each RadioButton that is a direct child of the logo tab carries its position
                // number in Tag, and the one equal to LogoPosition is checked. A RadioButton with
                // a null or non-numeric Tag makes ToString or int.Parse throw, and radio buttons
                // nested in other containers are not visited.
                foreach (Control ctrl in tabPageLogo.Controls)
                {
                    if (ctrl is RadioButton)
                    {
                        if (int.Parse(ctrl.Tag.ToString()) == Properties.Settings.Default.LogoPosition)
                        {
                            RadioButton rb = (RadioButton)ctrl;
                            rb.Checked = true;
                        }
                    }
                }

                this.nudLogoOffsetX.Value = Properties.Settings.Default.LogoOffsetX;
                this.nudLogoOffsetY.Value = Properties.Settings.Default.LogoOffsetY;

                // SLIDESHOW WATERMARK SECTION
                this.txtWatermarkImage.Text = Properties.Settings.Default.WatermarkLogoFilepath;
                this.nudWatermarkHeight.Value = Properties.Settings.Default.WatermarkLogoHeight;
                this.nudWatermarkOffsetX.Value = Properties.Settings.Default.WatermarkLogoOffsetX;
                this.nudWatermarkOffsetY.Value = Properties.Settings.Default.WatermarkLogoOffsetY;
                this.nudWatermarkOpacity.Value = Properties.Settings.Default.WatermarkLogoOpacity;
                this.nudWatermarkSize.Value = Properties.Settings.Default.WatermarkLogoSize;
                this.nudWatermarkWidth.Value = Properties.Settings.Default.WatermarkLogoWidth;

                // Uses the same Tag matching as the logo tab, against WatermarkLogoPosition; if no
                // Tag matches, no button is changed here.
                foreach (Control ctrl in tabPageWatermark.Controls)
                {
                    if (ctrl is RadioButton)
                    {
                        if (int.Parse(ctrl.Tag.ToString()) == Properties.Settings.Default.WatermarkLogoPosition)
                        {
                            RadioButton rb = (RadioButton)ctrl;
                            rb.Checked = true;
                        }
                    }
                }


                // EXE OPTIONS SECTION

                this.nudMaximumPrintTimes.Value = Properties.Settings.Default.MaxPrintTimesValue;
                this.nudMaximumViewTimes.Value = Properties.Settings.Default.MaxViewTimesValue;
                this.nudMaxReadingHours.Value = Properties.Settings.Default.MaxReadingHours;
                this.nudMaxReadingMinutes.Value = Properties.Settings.Default.MaxReadingMinutes;
                this.nudMaxReadingSeconds.Value = Properties.Settings.Default.MaxReadingSeconds;

                this.chkMaximumPrintTimes.Checked = Properties.Settings.Default.MaxPrintTimes;
                this.chkMaximumViewTimes.Checked = Properties.Settings.Default.MaxViewTimes;
                this.chkMaximumReadingTime.Checked = Properties.Settings.Default.MaxReading;
                this.chkExpireAfter.Checked = Properties.Settings.Default.ExpireAfterTime;

                this.nudExpireAfterDays.Value = Properties.Settings.Default.ExpireAfterTimeDays;
                this.nudExpireAfterHours.Value = Properties.Settings.Default.ExpireAfterTimeHours;
                this.nudExpireAfterMinutes.Value = Properties.Settings.Default.ExpireAfterTimeMinutes;
                this.nudExpireAfterSeconds.Value = Properties.Settings.Default.ExpireAfterTimeSeconds;

                // For every date and time picker, Checked is restored first and Value only when it
                // is checked, so an unchecked picker keeps whatever value it already had.
                this.dpViewFromDate.Checked = Properties.Settings.Default.ViewDateFrom;

                this.txtViewComputerNames.Text = Properties.Settings.Default.ViewComputerNamesValue;
                this.txtViewUsernames.Text = Properties.Settings.Default.ViewUserNamesValue;
                this.txtViewDomainNames.Text = Properties.Settings.Default.ViewDomainNamesValue;


                this.chkViewDomainNames.Checked = Properties.Settings.Default.ViewDomainNames;
                this.chkViewUsernames.Checked = Properties.Settings.Default.ViewUserNames;
                this.chkViewComputerNames.Checked = Properties.Settings.Default.ViewComputerNames;

                this.txtAboutBox.Text = Properties.Settings.Default.AboutBoxText;
                this.txtWindowTitle.Text = Properties.Settings.Default.WindowTitle;
                this.txtMessageExit.Text = Properties.Settings.Default.MessageOnExit;
                this.txtMessageStart.Text = Properties.Settings.Default.MessageOnStart;

                if (this.dpViewFromDate.Checked == true)
                {
                    this.dpViewFromDate.Value = Properties.Settings.Default.ViewDateFromValue;
                }

                this.dpViewToDate.Checked = Properties.Settings.Default.ViewDateTo;

                if (this.dpViewToDate.Checked == true)
                {
                    this.dpViewToDate.Value = Properties.Settings.Default.ViewDateToValue;
                }

                this.dpViewFromTime.Checked = Properties.Settings.Default.ViewTimeFrom;
                this.dpViewToTime.Checked = Properties.Settings.Default.ViewTimeTo;

                if (this.dpViewFromTime.Checked == true)
                {
                    this.dpViewFromTime.Value = Properties.Settings.Default.ViewTimeFromValue;
                }

                if (this.dpViewToTime.Checked == true)
                {
                    this.dpViewToTime.Value = Properties.Settings.Default.ViewTimeToValue;
                }

                this.chkShowSplashScreen.Checked = Properties.Settings.Default.ShowSplashScreen;
                this.txtSplashScreenText.Text = Properties.Settings.Default.SplashScreenText;
                this.btnSplashScreenBackColor.BackColor = Properties.Settings.Default.SplashScreenBackColor;
                this.btnSplashScreenFontColor.BackColor = Properties.Settings.Default.SplashScreenTextColor;

                this.chkUACAdmin.Checked = Properties.Settings.Default.UACAdmin;

                this.chkPreventModification.Checked = Properties.Settings.Default.PreventModification;
                this.chkViewMachineSignature.Checked = Properties.Settings.Default.ViewMachineSignatures;
                this.txtViewMachineSignatures.Text = Properties.Settings.Default.ViewMachineSignaturesValue;
                this.chkAllowDrawing.Checked = Properties.Settings.Default.AllowDrawing;
                this.chkAllowExportImages.Checked = Properties.Settings.Default.AllowExportImages;
                this.chkAllowPrint.Checked = Properties.Settings.Default.AllowPrinting;
                this.chkAllowSaveImage.Checked = Properties.Settings.Default.AllowSaveImage;
                this.chkAllowViewDocumentProperties.Checked = Properties.Settings.Default.AllowViewDocumentProperties;
                this.chkAllowViewFullscreen.Checked = Properties.Settings.Default.AllowFullscreen;

                // Fills the output folder list and selects the stored index; it returns at once if
                // the list already has items.
                this.SetupOutputFolders();
                this.txtEXEFilename.Text = Properties.Settings.Default.EXEFilename;

                // When neither width nor height is constrained, the as-is option is checked and
                // the width and height checkboxes are left as they were; otherwise each checkbox
                // follows its own setting. The numeric values below are restored in both cases.
                if ((Properties.Settings.Default.ImageWidth == false) &&
                    (Properties.Settings.Default.ImageHeight == false))
                {
                    this.chkImageSizeAsIs.Checked = true;
                }
                else
                {
                    this.chkWidth.Checked = Properties.Settings.Default.ImageWidth;
                    this.chkHeight.Checked = Properties.Settings.Default.ImageHeight;
                }

                this.nudWidth.Value = Properties.Settings.Default.ImageWidthValue;
                this.nudHeight.Value = Properties.Settings.Default.ImageHeightValue;
                this.checkForNewVersionEachWeekToolStripMenuItem.Checked = Properties.Settings.Default.CheckWeek;

                // Recomputes the grid's column widths from its current client size, after the
                // window bounds have been restored.
                ResizeControls();
              
            }
            finally
            {
                InSetupOnLoad = false;
            }

            // These run after the finally has cleared InSetupOnLoad, outside the guarded block.
            // They are skipped if the options file failed to load or an exception escaped above.
            this.UpdateLogoWatermark();
            this.UpdateLogoText();

            this.chkKeepCreationDate.Checked = Properties.Settings.Default.KeepCreationDate;
            this.chkKeepLastModificationDate.Checked = Properties.Settings.Default.KeepLastModificationDate;
            this.showMessageOnSucessToolStripMenuItem.Checked = Properties.Settings.Default.ShowMessageOnSucess;
        }

        /// <summary>
        /// Sets Enabled only on the form's top-level controls; WinForms treats the children of a
        /// disabled container as disabled, so nested controls follow.
        /// </summary>
        private void EnableDisableForm(bool enable)
        {
            foreach (Control c in this.Controls)
            {
                c.Enabled = enable;
            }
        }

        /// <summary>
        /// The Count guard makes repeated calls on the same combo do nothing. After ChangeLanguage
        /// rebuilds the form, the guard checks the newly created combo instead.
        /// </summary>
        private void SetupOutputFolders()
        {
            if (this.cmbOutputDir.Items.Count > 0) return;

            // The first four entries are fixed: 0 is the document's folder, 1 is a subfolder of
            // it, 2 is the user's Documents folder and 3 is a separator line.
            // OutputFolderHelper.LoadOutputFolders runs after them.
            cmbOutputDir.Items.Add(TranslateHelper.Translate("Same Folder of Document"));
            cmbOutputDir.Items.Add(TranslateHelper.Translate("Subfolder of Document"));

            // SpecialFolder.Personal resolves to the user's Documents folder on Windows.
            string documentsfolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

            cmbOutputDir.Items.Add(documentsfolder);
            cmbOutputDir.Items.Add("---------------------------------------------------------------------------------------");

            OutputFolderHelper.LoadOutputFolders();

            // An out-of-range stored index throws inside the try, and the empty catch swallows it,
            // so the combo is left without the stored selection.
            try
            {
                this.cmbOutputDir.SelectedIndex = Properties.Settings.Default.OutputFolderIndex;
            }
            catch
            {               
            }

        }

        /// <summary>
        /// Restores the stored window state and bounds. Maximized takes precedence over everything.
        /// Width -1 means no saved size, so the form is centred at its current size. Otherwise
        /// Height 0, Left -1 and Top -1 each mean that value is not applied. The result is then
        /// clamped to at least 300 by 300, with non-negative Left and Top. Example: Width 200,
        /// Height 0 and Left -50 give a width of 300, and Left -50 is applied and then raised to 0.
        /// </summary>
        private void AdjustSizeLocation()
        {
            if (Properties.Settings.Default.Maximized == true)
            {
                this.WindowState = FormWindowState.Maximized;
            }
            else
            {
                if (Properties.Settings.Default.Width == -1)
                {
                    this.CenterToScreen();
                }
                else
                {
                    this.Width = Properties.Settings.Default.Width;
                    if (Properties.Settings.Default.Height != 0)
                    {
                        this.Height = Properties.Settings.Default.Height;
                    }

                    if (Properties.Settings.Default.Left != -1)
                    {
                        this.Left = Properties.Settings.Default.Left;
                    }

                    if (Properties.Settings.Default.Top != -1)
                    {
                        this.Top = Properties.Settings.Default.Top;
                    }

                    if (this.Width < 300)
                    {
                        this.Width = 300;
                    }

                    if (this.Height < 300)
                    {
                        this.Height = 300;
                    }

                    if (this.Left < 0)
                    {
                        this.Left = 0;
                    }

                    if (this.Top < 0)
                    {
                        this.Top = 0;
                    }

                }
            }

        }

        /// <summary>
        /// Saves what AdjustSizeLocation reads. The Maximized flag is updated first. A minimized
        /// window then returns before its bounds are copied and before Settings.Save runs, so the
        /// saved bounds stay those of the last normal or maximized save. When maximized, the
        /// recorded bounds are the maximized ones, which AdjustSizeLocation ignores while Maximized
        /// is true.
        /// </summary>
        private void SaveSizeLocation()
        {
            Properties.Settings.Default.Maximized = (this.WindowState == FormWindowState.Maximized);

            if (this.WindowState == FormWindowState.Minimized)
            {
                return;
            }

            Properties.Settings.Default.Left = this.Left;
            Properties.Settings.Default.Top = this.Top;
            Properties.Settings.Default.Width = this.Width;
            Properties.Settings.Default.Height = this.Height;

            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Builds one menu item per language from the parallel lists LangCodes, LangDesc and
        /// LangImg, which must share indexes. The code goes into Tag for tiLang_Click, and the item
        /// matching the stored Language is checked. Indexes 0 to 24 go into the first submenu and
        /// 25 onward into the second, so with 30 languages the second submenu holds 5.
        /// </summary>
        private void AddLanguageMenuItems()
        {

            for (int f = 0; f < frmLanguage.LangCodes.Count; f++)
            {
                ToolStripMenuItem tiLang = new ToolStripMenuItem();

                tiLang.Text = frmLanguage.LangDesc[f];
                tiLang.Tag = frmLanguage.LangCodes[f];
                tiLang.Image = frmLanguage.LangImg[f];

                if (Properties.Settings.Default.Language == frmLanguage.LangCodes[f])
                {
                    tiLang.Checked = true;
                }

                tiLang.Click += new EventHandler(tiLang_Click);

                if (f < 25)
                {
                    this.languages1ToolStripMenuItem.DropDownItems.Add(tiLang);
                }
                else
                {
                    this.languages2ToolStripMenuItem.DropDownItems.Add(tiLang);
                }
            }
        }

        /// <summary>
        /// Applies the language code stored in the clicked item's Tag, updates the check marks in
        /// both submenus, then asks for a restart and calls Application.Exit.
        /// </summary>
        private void tiLang_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem tiLang = (ToolStripMenuItem)sender;
            string lang_code = tiLang.Tag.ToString();

            this.ChangeLanguage(lang_code);

            // Every item in either submenu other than the clicked one is unchecked; the same rule
            // runs for the second submenu below.
            for (int f = 0; f < this.languages1ToolStripMenuItem.DropDownItems.Count; f++)
            {
                ToolStripMenuItem tiL = (ToolStripMenuItem)this.languages1ToolStripMenuItem.DropDownItems[f];

                if (tiL == tiLang)
                {
                    tiL.Checked = true;
                }
                else
                {
                    tiL.Checked = false;
                }
            }

            for (int f = 0; f < this.languages2ToolStripMenuItem.DropDownItems.Count; f++)
            {
                ToolStripMenuItem tiL = (ToolStripMenuItem)this.languages2ToolStripMenuItem.DropDownItems[f];

                if (tiL == tiLang)
                {
                    tiL.Checked = true;
                }
                else
                {
                    tiL.Checked = false;
                }
            }

            // Application.Exit closes the open forms and raises their closing events.
            Module.ShowMessage("Please restart the application");
            Application.Exit();
        }

        /// <summary>
        /// Rebuilds the whole form in the chosen language. It stores the code in settings, applies
        /// it through frmLanguage.SetLanguage and clears every control. It then recreates the
        /// controls with InitializeComponent, rebinds dgFiles to the same dt so the added file rows
        /// survive, and reruns SetupOnLoad. InChangeLanguage is true throughout and is cleared in
        /// the finally, even if a step throws.
        /// </summary>
        private void ChangeLanguage(string language_code)
        {
            try
            {
                InChangeLanguage = true;

                Properties.Settings.Default.Language = language_code;

                frmLanguage.SetLanguage();

                bool maximized = this.WindowState == FormWindowState.Maximized;

                // The window is restored to Normal while it is rebuilt, and maximized again below
                // if it was maximized before.
                this.WindowState = FormWindowState.Normal;

                this.Controls.Clear();
                this.InitializeComponent();
                // The recreated grid needs AutoGenerateColumns turned off again before binding;
                // otherwise DataGridView adds extra columns for the table's columns.
                dgFiles.AutoGenerateColumns = false;
                dgFiles.DataSource = dt;


                this.SetupOnLoad();

                if (maximized == true)
                {
                    this.WindowState = FormWindowState.Maximized;
                }


                // Forces a pending layout pass on the rebuilt form.
                this.ResumeLayout(true);
            }
            finally
            {
                InChangeLanguage = false;
            }
        }

        /// <summary>
        /// Disables both timers, so if timer1 ticks before timer2 does, the process exit in
        /// timer2_Tick never happens.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            this.timer2.Enabled = false;
            this.timer1.Enabled = false;

        }

        /// <summary>
        /// Ends the process immediately with exit code 0; Environment.Exit does not raise the
        /// form's closing events.
        /// </summary>
        private void timer2_Tick(object sender, EventArgs e)
        {
            Environment.Exit(0);
        }

        /// <summary>
        /// Runs once: it generates the preview items and then disables itself. If generation
        /// throws, the timer stays enabled and fires again.
        /// </summary>
        private void timer3_Tick(object sender, EventArgs e)
        {
            ImagesViewHelper.GeneratePreviewItems();
            this.timer3.Enabled = false;
        }


        /// <summary>
        /// Opens Module.BuyURL with the shell's default handler.
        /// </summary>
        private void buyApplicationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start(Module.BuyURL);
        }

        /// <summary>
        /// The dialog is shown modally, and this handler does not read a result from it.
        /// </summary>
        private void enterLicenseKeyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmAdeia adeia = new frmAdeia();
            adeia.ShowDialog();
        }

        /// <summary>
        /// Runs SetupOnLoad first so the grid and the options are ready before any rows are added.
        /// It then starts the weekly update check if CheckWeek is set, and finally adds the paths
        /// held in Module.args.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            SetupOnLoad();

            if (Properties.Settings.Default.CheckWeek == true)
            {
                UpdateHelper.InitializeCheckVersionWeek();
            }

            if (Module.args != null)
            {
                AddVisual(Module.args);
            }
        }

        /// <summary>
        /// Adds each path. Existing files go through the one-argument AddFile, which keeps PDFs
        /// only. Existing folders go through AddFolder, which may ask about subdirectories unless
        /// SilentAdd is set. Anything else is ignored. The wait cursor is reset in the finally even
        /// if an add throws.
        /// </summary>
        private void AddVisual(string[] argsvisual)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                for (int f = 0; f < argsvisual.Length; f++)
                {
                    if (File.Exists(argsvisual[f]))
                    {
                        AddFile(argsvisual[f]);
                    }
                    else if (Directory.Exists(argsvisual[f]))
                    {
                        AddFolder(argsvisual[f]);
                    }

                }
            }
            finally { this.Cursor = null; }
            
        }

        private void helpGuideToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start(Module.HelpURL);
        }

        /// <summary>
        /// Opens a fixed web page through the shell's default handler; the next two handlers work
        /// the same way.
        /// </summary>
        private void pleaseDonateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start("http://vendor.example/donate.php");
        }

        private void dotsSoftwarePRODUCTCATALOGToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start("http://vendor.example/downloads/PRODUCT-CATALOG.pdf");
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmAbout frm = new frmAbout();
            frm.ShowDialog();
        }

        private void tiHelpFeedback_Click(object sender, EventArgs e)
        {
            // The short application title is URL-encoded so spaces or symbols in it do not break
            // the query string.
            System.Diagnostics.Process.Start("https://vendor.example/support/bugfeature.php?app=" + System.Web.HttpUtility.UrlEncode(Module.ShortApplicationTitle));
        }

     

        private void followUsOnTwitterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.twitter.com/ExampleVendor");
        }

        private void visit4dotsSoftwareWebsiteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://vendor.example");
        }

        private void checkForNewVersionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UpdateHelper.CheckVersion(false);
        }

        /// <summary>
        /// Asks for confirmation and calls Application.Exit only on Yes. InExit is true while the
        /// closing events raised by Application.Exit run, and the finally clears it on every path,
        /// including the early return on No.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                InExit = true;

                DialogResult dr = Module.ShowQuestionDialog(TranslateHelper.Translate("Are you sure that you want to exit the application ?"), TranslateHelper.Translate("Are you sure that you want to exit ?"));

                if (dr != DialogResult.Yes) return;

                try
                {
                    Application.Exit();
                }
                catch
                {
                }
            }
            finally
            {
                InExit = false;
            }


        }

        
    }
}
