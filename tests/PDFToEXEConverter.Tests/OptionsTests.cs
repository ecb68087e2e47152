/*
 * Tests drive the main converter window headlessly: each test opens frmMain through
 * TestEnv.StartMain, changes controls or clicks buttons and menu items, then checks the window and
 * Settings.Default. Settings are reset in the constructor and a private temp folder is deleted in
 * Dispose, so nothing from one test reaches the next. Modal dialogs block inside a click, so they
 * are answered from the message loop, either by Answer<T> or by an Application.Idle handler. Tests
 * that restart the window close it first so saved settings are read back by the new instance.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using PDFToEXEConverter.Properties;
using Xunit;

namespace PDFToEXEConverter.Tests
{
    public class OptionsTests : IDisposable
    {
        /// <summary>
        /// Window under test; tests that restart reassign it, and Dispose closes whichever instance
        /// is current.
        /// </summary>
        private frmMain frm;
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own empty folder for
        /// images, PDFs and outputs.
        /// </summary>
        private string dir = TestEnv.NewFolder();

        public OptionsTests()
        {
            // Settings persist across runs and tests, and some tests write them and restart the
            // window, so each test starts from the defaults.
            Settings.Default.Reset();
        }

        public void Dispose()
        {
            if (frm != null && !frm.IsDisposed)
            {
                frm.Dispose();
            }
            // Recursive, so generated PDFs, output folders and the fake explorer script all go.
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Writes a solid blue PNG of the given size into the test folder and returns its full
        /// path.
        /// </summary>
        private string Image(string name, int width, int height)
        {
            string path = Path.Combine(dir, name);
            using (Bitmap bmp = new Bitmap(width, height))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.Blue);
                }
                bmp.Save(path, ImageFormat.Png);
            }
            return path;
        }

        // Answers the next dialog of type T that the program opens.
        private static void Answer<T>(Action<T> answer) where T : Form
        {
            // A Windows Forms timer ticks on the UI thread, and a modal dialog runs its own
            // message loop, so the tick still fires while the click that opened the dialog is
            // blocked.
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms)
                {
                    if (open is T)
                    {
                        // Stopping before answering means the dialog is answered only once, even
                        // if the answer pumps messages and another tick comes due.
                        timer.Stop();
                        answer((T)open);
                        return;
                    }
                }
            };
            timer.Start();
        }

        [Fact]
        public void LogoPreviewFollowsTextAndPosition()
        {
            frm = TestEnv.StartMain();
            frm.txtLogoText.Text = "LOGO";
            // With the default position, the logo text sits in the bottom-right third (2, 2).
            Assert.Equal(new Point(2, 2), TestEnv.DrawnThird((Bitmap)frm.picLogo.Image));

            frm.rdLogoTopLeft.PerformClick();

            Assert.Equal(0, Settings.Default.LogoPosition);
            // Top-left is stored as position 0, and the text moves to the top-left third.
            Assert.Equal(new Point(0, 0), TestEnv.DrawnThird((Bitmap)frm.picLogo.Image));
        }

        [Fact]
        public void WatermarkSizeScalesTheImageAndOpacityFollows()
        {
            frm = TestEnv.StartMain();
            frm.txtWatermarkImage.Text = Image("mark.png", 400, 200);

            // The 400×200 image at 50 % becomes 200×100; the opacity numeric box also moves the
            // opacity trackbar.
            frm.nudWatermarkSize.Value = 50;
            frm.nudWatermarkOpacity.Value = 40;

            Assert.Equal(200, frm.nudWatermarkWidth.Value);
            Assert.Equal(100, frm.nudWatermarkHeight.Value);
            Assert.Equal(40, frm.tbWatermarkOpacity.Value);
            Assert.NotNull(frm.picWatermark.Image);
            // Button.PerformClick does nothing for a control that cannot be selected, so the tab
            // holding the button is shown first.
            frm.tabControl1.SelectedTab = frm.tabPageWatermark;
            frm.btnWatermarkImageClear.PerformClick();
            Assert.Null(frm.picWatermark.Image);
        }

        [Fact]
        public void ImageSizeBoxesAndZipNameExcludeEachOther()
        {
            frm = TestEnv.StartMain();
            Assert.True(frm.chkImageSizeAsIs.Checked);

            // "As is" starts checked; checking a height limit unchecks it, and checking it again
            // unchecks the height limit.
            frm.chkHeight.Checked = true;
            Assert.False(frm.chkImageSizeAsIs.Checked);
            frm.chkImageSizeAsIs.Checked = true;
            Assert.False(frm.chkHeight.Checked);

            // txtFilename is a string property; the ZIP option swaps the extension between .exe
            // and .zip both ways.
            frm.txtFilename = "show.exe";
            frm.chkZIPSlideshow.Checked = true;
            Assert.Equal("show.zip", frm.txtFilename);
            frm.chkZIPSlideshow.Checked = false;
            Assert.Equal("show.exe", frm.txtFilename);
        }

        [Fact]
        public void ClearOptionsResetsListAndOptions()
        {
            frm = TestEnv.StartMain(TestEnv.MakePdf(Path.Combine(dir, "a.pdf"), 1, "A"));
            frm.txtEXEFilename.Text = "x";
            frm.chkAskForPassword.Checked = true;
            frm.chkAllowPrint.Checked = false;
            frm.rdLogoTopLeft.PerformClick();
            frm.nudWatermarkOpacity.Value = 10;
            // Both the setting and the button colour are changed, so the test can check that
            // clearing resets each of them to black.
            Settings.Default.BackgroundColor = frm.btnBackgroundColor.BackColor = Color.Red;

            frm.tsbClearOptions.PerformClick();

            Assert.Equal(0, frm.dt.Rows.Count);
            Assert.Equal("[FILENAME]", frm.txtEXEFilename.Text);
            Assert.False(frm.chkAskForPassword.Checked);
            Assert.True(frm.chkAllowPrint.Checked);
            Assert.True(frm.rdLogoBottomRight.Checked && !frm.rdLogoTopLeft.Checked);
            Assert.True(frm.rdWatermarkBottomRight.Checked);
            // Clearing returns the logo to bottom-right, stored as 8, and the watermark to
            // bottom-right with full opacity.
            Assert.Equal(8, Settings.Default.LogoPosition);
            Assert.Equal(100, frm.tbWatermarkOpacity.Value);
            Assert.Equal(Color.Black.ToArgb(), frm.btnBackgroundColor.BackColor.ToArgb());
            Assert.Equal(Color.Black.ToArgb(), Settings.Default.BackgroundColor.ToArgb());
        }

        [Fact]
        public void SavedOutputFolderComesFirstAndStaysAfterARestart()
        {
            frm = TestEnv.StartMain();

            OutputFolderHelper.SaveOutputFolder(dir);
            // Index 4 is the first saved folder, since entries 0–3 come before the saved list.
            frm.cmbOutputDir.SelectedIndex = 4;
            // The second window must show the saved folder both listed and selected, so the choice
            // has to survive Close.
            TestEnv.Console(() => frm.Close());

            frm = TestEnv.StartMain();
            Assert.Equal(dir, frm.cmbOutputDir.Items[4]);
            Assert.Equal(dir, frm.cmbOutputDir.Text);
        }

        [Fact]
        public void OpenFolderWorksRightAfterTheStart()
        {
            frm = TestEnv.StartMain(TestEnv.MakePdf(Path.Combine(dir, "a.pdf"), 1, "A"));
            frm.tabControl1.SelectedTab = frm.tabPage2;

            // There is no assert: the test passes as long as the click does not throw.
            frm.btnOpenFolder.PerformClick();
        }

        [Fact]
        public void SubfolderOfDocumentAsksForTheNameAndOpenFolderGoesThere()
        {
            // Index 1 is the subfolder-of-document choice; although it is saved, the window is
            // expected to start at index 0.
            Settings.Default.OutputFolderIndex = 1;
            frm = TestEnv.StartMain(TestEnv.MakePdf(Path.Combine(dir, "a.pdf"), 1, "A"));
            Assert.Equal(0, frm.cmbOutputDir.SelectedIndex);
            // Choosing index 1 opens frmSubfolder modally, and Application.Idle fires from that
            // dialog's loop, so this handler fills in "out" and confirms it. It is removed right
            // after so it cannot answer a later dialog.
            EventHandler answer = delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f is frmSubfolder)
                    {
                        ((frmSubfolder)f).txtSubfolder.Text = "out";
                        ((frmSubfolder)f).btnOK.PerformClick();
                        break;
                    }
                }
            };
            Application.Idle += answer;
            frm.cmbOutputDir.SelectedIndex = 1;
            Application.Idle -= answer;
            Assert.Equal("Subfolder : out", frm.cmbOutputDir.Text);

            // An explorer of the test's own records the path Open Folder hands on.
            string args = Path.Combine(dir, "args");
            // The script is named explorer and writes every argument it receives to the args file.
            File.WriteAllText(Path.Combine(dir, "explorer"), "#!/bin/sh\necho \"$*\" > \"" + args + "\"\n");
            Process.Start("chmod", "+x \"" + Path.Combine(dir, "explorer") + "\"").WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            // Putting the test folder first on PATH, with the Unix ':' separator, makes the script
            // run instead of any real explorer.
            Environment.SetEnvironmentVariable("PATH", dir + ":" + path);
            try
            {
                frm.tabControl1.SelectedTab = frm.tabPage2;
                frm.btnOpenFolder.PerformClick();
                // The launched process runs on its own, so the test polls for up to 50 × 100 ms =
                // 5 s for the args file.
                for (int i = 0; i < 50 && !File.Exists(args); i++)
                {
                    System.Threading.Thread.Sleep(100);
                }
            }
            finally
            {
                // PATH is restored even when the click throws, so later tests see the normal PATH.
                Environment.SetEnvironmentVariable("PATH", path);
            }
            Assert.Contains(Path.Combine(dir, "out"), File.ReadAllText(args));
            // Converting creates the chosen subfolder next to the document.
            TestEnv.Console(() => frm.tsbConvertToEXE.PerformClick());
            Assert.True(Directory.Exists(Path.Combine(dir, "out")));
        }

        [Fact]
        public void KeepFolderStructurePutsSubfoldersUnderTheOutputFolder()
        {
            string docs = Path.Combine(dir, "docs");
            Directory.CreateDirectory(Path.Combine(docs, "sub"));
            TestEnv.MakePdf(Path.Combine(docs, "a.pdf"), 1, "A");
            TestEnv.MakePdf(Path.Combine(docs, "sub", "b.pdf"), 1, "B");
            string outA = Path.Combine(dir, "outA");
            frm = TestEnv.StartMain(docs);
            OutputFolderHelper.SaveOutputFolder(outA);
            frm.cmbOutputDir.SelectedIndex = 4;
            frm.keepFolderStructureToolStripMenuItem.Checked = true;

            TestEnv.Console(() => frm.tsbConvertToEXE.PerformClick());

            // a.pdf's output goes straight into outA and b.pdf's into outA/sub, so sub is the only
            // folder created; GetDirectories returns full paths.
            Assert.Equal(new string[] { Path.Combine(outA, "sub") }, Directory.GetDirectories(outA));
        }

        [Fact]
        public void SavedListsKeepTenNewestWithoutDuplicates()
        {
            frm = TestEnv.StartMain();
            // Twelve entries overflow the ten-entry limit, so /out/0, /out/1 and the two oldest
            // files are dropped.
            for (int i = 0; i < 12; i++)
            {
                OutputFolderHelper.SaveOutputFolder("/out/" + i);
                RecentFilesHelper.AddRecentFile("/file/" + i + ".pdf");
            }
            // Saving /out/5 again moves it to the front without a duplicate: 5, 11, 10, 9, 8, 7,
            // 6, 4, 3, 2.
            OutputFolderHelper.SaveOutputFolder("/out/5");

            // 4 fixed entries + 10 saved folders = 14 items, with /out/2 last at index 13.
            Assert.Equal(14, frm.cmbOutputDir.Items.Count);
            Assert.Equal("/out/5", frm.cmbOutputDir.Items[4]);
            Assert.Equal("/out/11", frm.cmbOutputDir.Items[5]);
            Assert.Equal("/out/2", frm.cmbOutputDir.Items[13]);
            Assert.Equal(10, frm.recentFilesToolStripMenuItem.DropDownItems.Count);
            Assert.Equal("/file/11.pdf", frm.recentFilesToolStripMenuItem.DropDownItems[0].Text);
        }

        [Fact]
        public void RecentEntriesAreListedNewestFirstAndAddAgain()
        {
            string pdf = TestEnv.MakePdf(Path.Combine(dir, "a.pdf"), 1, "A");
            string folder = Path.Combine(dir, "more");
            Directory.CreateDirectory(folder);
            TestEnv.MakePdf(Path.Combine(folder, "b.pdf"), 1, "B");
            string gone = TestEnv.MakePdf(Path.Combine(dir, "gone.pdf"), 1, "G");
            // "gone.pdf" is passed as a relative path, and the recent list is expected to hold its
            // full path.
            Environment.CurrentDirectory = dir;
            frm = TestEnv.StartMain("gone.pdf", pdf, folder);
            TestEnv.Console(() => frm.Close());
            // The file is deleted between the two runs, yet its entry is still listed after the
            // restart.
            File.Delete(gone);

            frm = TestEnv.StartMain();
            Assert.Equal(pdf, frm.recentFilesToolStripMenuItem.DropDownItems[0].Text);
            Assert.Equal(gone, frm.recentFilesToolStripMenuItem.DropDownItems[1].Text);
            Assert.Equal(folder, frm.recentFoldersToolStripMenuItem.DropDownItems[0].Text);
            // a.pdf adds one row, the missing gone.pdf adds none and the folder adds b.pdf, giving
            // 2 rows.
            frm.recentFilesToolStripMenuItem.DropDownItems[0].PerformClick();
            frm.recentFilesToolStripMenuItem.DropDownItems[1].PerformClick();
            frm.recentFoldersToolStripMenuItem.DropDownItems[0].PerformClick();
            Assert.Equal(2, frm.dt.Rows.Count);
        }

        [Fact]
        public void OutputFilenamePatternGoesToTheMainWindowAndSettings()
        {
            frm = TestEnv.StartMain();
            // The answer must be set up before the click, because the click blocks until the
            // options dialog closes.
            Answer<frmOptions>(delegate(frmOptions f)
            {
                f.txtEXEFilename.Text = "[FILENAME]_v";
                f.btnOK.PerformClick();
            });

            frm.outputFilenamePatternToolStripMenuItem.PerformClick();

            Assert.Equal("[FILENAME]_v", frm.txtEXEFilename.Text);
            Assert.Equal("[FILENAME]_v", Settings.Default.EXEFilename);
        }

        [Fact]
        public void FfmpegMenusCheckOneAndAreKept()
        {
            frm = TestEnv.StartMain();

            // Choosing 32-bit unchecks 64-bit; after a restart 32-bit stays checked and the
            // setting reads 2.
            frm.useFFMPEG32bitToolStripMenuItem.PerformClick();
            Assert.False(frm.useFFMPEG64bitToolStripMenuItem.Checked);
            TestEnv.Console(() => frm.Close());

            frm = TestEnv.StartMain();
            Assert.True(frm.useFFMPEG32bitToolStripMenuItem.Checked);
            Assert.Equal(2, Settings.Default.FFMPEG64Bit);
        }

        [Fact]
        public void AboutSaysUnlicensedAndEveryKeyIsRefused()
        {
            frm = TestEnv.StartMain();
            Assert.Equal("Unlicensed", new frmAbout().lblLicense.Text);
            // Close after OK ensures the key dialog is gone, whatever OK did.
            Answer<frmAdeia>(delegate(frmAdeia f)
            {
                f.txtKey.Text = "AAAA-BBBB-CCCC-DDDD";
                f.btnOK.PerformClick();
                f.Close();
            });

            string output = TestEnv.Console(() => frm.enterLicenseKeyToolStripMenuItem.PerformClick());

            Assert.Contains("Invalid License Key", output);
            Assert.EndsWith("PLEASE BUY !", frm.Text);
        }

        [Fact]
        public void VersionCheckComparesWithThisVersion()
        {
            Assert.True(UpdateHelper.IsNewerVersion("1.0.1\n"));
            Assert.True(UpdateHelper.IsNewerVersion("2.0"));
            Assert.False(UpdateHelper.IsNewerVersion("1.0.0.0"));
            Assert.False(UpdateHelper.IsNewerVersion("0.9.9"));

            string version = Path.Combine(dir, "version.txt");
            File.WriteAllText(version, "0.9");
            // A file URI lets the check run without network access; 0.9 is older, so the
            // latest-version message is printed.
            Settings.Default["VersionURL"] = new Uri(version).AbsoluteUri;
            Assert.Contains("You have the latest version", TestEnv.Console(() => UpdateHelper.CheckVersion(false)));
            // A check more than a week old makes InitializeCheckVersionWeek check again and stamp
            // LastVersionCheck with the current time.
            Settings.Default.LastVersionCheck = DateTime.Now.AddDays(-8);
            UpdateHelper.InitializeCheckVersionWeek();
            Assert.True(Settings.Default.LastVersionCheck > DateTime.Now.AddMinutes(-1));

            Settings.Default["VersionURL"] = new Uri(Path.Combine(dir, "missing.txt")).AbsoluteUri;
            Assert.Contains("Could not check for a new version !", TestEnv.Console(() => UpdateHelper.CheckVersion(false)));
            // With true, the same failed fetch prints nothing.
            Assert.Equal("", TestEnv.Console(() => UpdateHelper.CheckVersion(true)));
        }
    }
}
