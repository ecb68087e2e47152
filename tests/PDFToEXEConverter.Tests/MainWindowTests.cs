/*
 * Drives the main window through its menus, event handlers and members, checking how files enter
 * the list, how selection and clipboard actions behave, and that options and language survive a
 * restart. Each test resets the saved settings and gets its own scratch folder, which Dispose
 * removes along with any window the test opened. Handlers that are not public are reached by
 * reflection by name. List contents are read back from the full-path column of the form's data
 * table. Console output is captured around calls that would otherwise show messages. Tests that
 * switch the language restore English in a finally block, so later tests see the default texts.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using PDFToEXEConverter.Properties;
using Xunit;

namespace PDFToEXEConverter.Tests
{
    public class MainWindowTests : IDisposable
    {
        private frmMain frm;
        private string dir = TestEnv.NewFolder();

        public MainWindowTests()
        {
            Settings.Default.Reset();
        }

        public void Dispose()
        {
            if (frm != null && !frm.IsDisposed)
            {
                frm.Dispose();
            }
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Finds the handler by name among instance methods of either visibility and calls it on
        /// the current window. If the name is misspelled or the handler is renamed, GetMethod
        /// returns null and the call throws.
        /// </summary>
        private void Invoke(string handler, params object[] args)
        {
            typeof(frmMain).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(frm, args);
        }

        /// <summary>
        /// Returns the full paths in row order, so asserts check both the contents and their order.
        /// </summary>
        private string[] ListedPaths()
        {
            string[] paths = new string[frm.dt.Rows.Count];
            for (int i = 0; i < paths.Length; i++)
            {
                paths[i] = frm.dt.Rows[i]["fullfilepath"].ToString();
            }
            return paths;
        }

        [Fact]
        public void StartShowsTrialTitleAndOptionLists()
        {
            frm = TestEnv.StartMain();

            Assert.Equal(Module.ApplicationTitle + " - TRIAL VERSION - UNLICENSED - PLEASE BUY !", frm.Text);
            Assert.Equal("Same Folder of Document", frm.cmbOutputDir.Items[0]);
            Assert.Equal("Subfolder of Document", frm.cmbOutputDir.Items[1]);
            // Index 3 is a separator entry made of dashes.
            Assert.StartsWith("-----", frm.cmbOutputDir.Items[3].ToString());
            // The index of the no-transition entry is read from the form rather than hard-coded.
            Assert.Equal("None - Use Arrows to Move", frm.cmbImageTransition.Items[frm.NoneArrowsImageTransition]);
            Assert.Equal(28, frm.cmbImageTransition.Items.Count);
            Assert.Equal(new object[] { "", "50%", "100%", "150%", "200%" }, new System.Collections.ArrayList(frm.cmbVolume.Items).ToArray());
            Assert.Equal("English", frm.languages1ToolStripMenuItem.DropDownItems[0].Text);
            Assert.Equal("Deutsch", frm.languages1ToolStripMenuItem.DropDownItems[1].Text);
        }

        [Fact]
        public void CommandLinePathsAddPdfsAndFoldersAndSkipOtherFiles()
        {
            string pdf = TestEnv.MakePdf(Path.Combine(dir, "a.pdf"), 1, "A");
            File.WriteAllText(Path.Combine(dir, "notes.txt"), "x");
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            string subpdf = TestEnv.MakePdf(Path.Combine(dir, "sub", "b.pdf"), 1, "B");

            // The paths are passed as if from the command line: a PDF, a text file and the folder.
            // The text file is skipped. The folder holds a.pdf again plus sub, so the expected
            // list is a.pdf twice and then sub/b.pdf, and the subfolder question appears in the
            // captured output.
            string output = TestEnv.Console(() => frm = TestEnv.StartMain(pdf, Path.Combine(dir, "notes.txt"), dir));

            Assert.Contains("Would you like to add also Subdirectories ?", output);
            Assert.Equal(new string[] { pdf, pdf, subpdf }, ListedPaths());
            DataRow row = frm.dt.Rows[0];
            Assert.Equal("a.pdf", row["filename"]);
            // Size is shown in whole kilobytes, e.g. a 3500-byte file gives 3500/1024 = 3 and the
            // text 3KB. The date is the file's last write time in the default string format.
            Assert.Equal((new FileInfo(pdf).Length / 1024) + "KB", row["sizekb"]);
            Assert.Equal(new FileInfo(pdf).LastWriteTime.ToString(), row["filedate"]);
        }

        [Fact]
        public void SilentAddTakesSubfoldersWithoutAsking()
        {
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            string subpdf = TestEnv.MakePdf(Path.Combine(dir, "sub", "b.PDF"), 1, "B");
            File.WriteAllText(Path.Combine(dir, "sub", "c.txt"), "x");
            frm = TestEnv.StartMain();
            // With SilentAdd set, AddFolder enters sub without asking about subfolders. The
            // upper-case b.PDF still counts as a PDF, while c.txt is skipped.
            frm.SilentAdd = true;

            string output = TestEnv.Console(() => frm.AddFolder(dir));

            Assert.DoesNotContain("Subdirectories", output);
            Assert.Equal(new string[] { subpdf }, ListedPaths());
        }

        [Fact]
        public void DroppedFilesAndFoldersAreAdded()
        {
            string pdf = TestEnv.MakePdf(Path.Combine(dir, "a.pdf"), 1, "A");
            string other = Path.Combine(dir, "other");
            Directory.CreateDirectory(other);
            string pdf2 = TestEnv.MakePdf(Path.Combine(other, "b.pdf"), 1, "B");
            frm = TestEnv.StartMain();

            // The drop also contains a path that does not exist. Only the existing file and the
            // PDF inside the folder end up listed.
            DataObject data = new DataObject(DataFormats.FileDrop, new string[] { pdf, other, Path.Combine(dir, "missing.pdf") });
            // The drop handler is not public, so it is called by reflection with a synthetic copy
            // drop on the grid.
            Invoke("dgFiles_DragDrop", frm.dgFiles, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));

            Assert.Equal(new string[] { pdf, pdf2 }, ListedPaths());
        }

        [Fact]
        public void EditMenuSelectsAllNoneAndInverts()
        {
            frm = TestEnv.StartMain();
            for (int i = 0; i < 3; i++)
            {
                frm.AddFile(TestEnv.MakePdf(Path.Combine(dir, i + ".pdf"), 1, "T"));
            }

            frm.selectAllToolStripMenuItem.PerformClick();
            Assert.Equal(3, frm.dgFiles.SelectedRows.Count);
            frm.selectNoneToolStripMenuItem.PerformClick();
            Assert.Equal(0, frm.dgFiles.SelectedRows.Count);
            frm.dgFiles.Rows[0].Selected = true;
            // Only row 0 is selected before inverting, so afterwards rows 1 and 2 are selected and
            // row 0 is not.
            frm.invertSelectionToolStripMenuItem.PerformClick();
            Assert.False(frm.dgFiles.Rows[0].Selected);
            Assert.True(frm.dgFiles.Rows[1].Selected && frm.dgFiles.Rows[2].Selected);
        }

        [Fact]
        public void ReleasingShiftEndsShiftSelection()
        {
            frm = TestEnv.StartMain();
            // The static flag is set as if a shift selection were in progress.
            ucVideoImage.SelectingShiftImages = true;

            // OnKeyUp is protected on Control, so reflection is used to raise a key-up for Shift
            // on the form.
            typeof(Control).GetMethod("OnKeyUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frm, new object[] { new KeyEventArgs(Keys.ShiftKey) });

            Assert.False(ucVideoImage.SelectingShiftImages);
        }

        [Fact]
        public void EnterFileListReplacesTheListWithTheEditedLines()
        {
            string a = TestEnv.MakePdf(Path.Combine(dir, "a.pdf"), 1, "A");
            string b = TestEnv.MakePdf(Path.Combine(dir, "b.pdf"), 1, "B");
            frm = TestEnv.StartMain(a);
            string shown = null;

            // The list dialog is modal, so PerformClick blocks until it closes. A Forms timer
            // ticks on the same thread inside the dialog's message loop. It finds the open dialog,
            // records its text, replaces it and closes the dialog with OK.
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms)
                {
                    frmMultipleFiles dialog = open as frmMultipleFiles;
                    if (dialog != null)
                    {
                        timer.Stop();
                        shown = dialog.txtFiles.Text;
                        // The replacement includes a line that is not a path. The expected list
                        // holds only b, so that line is dropped and a is removed.
                        dialog.txtFiles.Text = b + "\r\nnot a path\r\n";
                        dialog.DialogResult = DialogResult.OK;
                        return;
                    }
                }
            };
            timer.Start();
            frm.enterFileListToolStripMenuItem.PerformClick();

            // The dialog is filled with the current list, one path per line, each line ending in
            // CRLF.
            Assert.Equal(a + "\r\n", shown);
            Assert.Equal(new string[] { b }, ListedPaths());
        }

        [Fact]
        public void SavingAnEmptyListSaysSo()
        {
            frm = TestEnv.StartMain();

            string output = TestEnv.Console(() => frm.saveCurrentFileListToolStripMenuItem.PerformClick());

            Assert.Contains("Current Selection is Empty !", output);
        }

        [Fact]
        public void CopyFullFilePathPutsThePathOnTheClipboard()
        {
            string pdf = TestEnv.MakePdf(Path.Combine(dir, "a.pdf"), 1, "A");
            frm = TestEnv.StartMain(pdf);
            // The current cell picks the row whose path gets copied.
            frm.dgFiles.CurrentCell = frm.dgFiles.Rows[0].Cells[0];

            frm.copyFullFilePathToolStripMenuItem.PerformClick();

            Assert.Equal(pdf, Clipboard.GetText());
        }

        [Fact]
        public void ClosingSavesEveryOptionAndTheNextStartShowsThem()
        {
            frm = TestEnv.StartMain();
            // The markup characters check that saving and loading keep the text exactly as
            // written.
            frm.txtLogoText.Text = "Logo <&>";
            frm.chkAskForPassword.Checked = true;
            frm.txtAskForPassword.Text = "secret";
            frm.chkMaximumViewTimes.Checked = true;
            frm.nudMaximumViewTimes.Value = 7;
            frm.nudStayDuration.Value = 4.5m;
            frm.cmbImageTransition.SelectedIndex = 5;
            frm.dpViewToDate.Checked = true;
            frm.dpViewToDate.Value = new DateTime(2030, 5, 6);
            frm.keepFolderStructureToolStripMenuItem.PerformClick();
            frm.chkShowPassword.Checked = true;
            frm.txtAskForPassword.UseSystemPasswordChar = false;
            // Clearing the GUID makes TempFolder return a new folder. Its path is kept so the test
            // can check that closing the window deletes it.
            Module.TempFolderGUID = "";
            string temp = Module.TempFolder;

            // Closing writes every option to the settings. The console output of the close is
            // discarded.
            TestEnv.Console(() => frm.Close());

            Assert.False(Directory.Exists(temp));
            // The stored value differs from the typed password, yet the next start shows the
            // password again, so it is changed on save and restored on load.
            Assert.NotEqual("secret", Settings.Default.AskForPasswordValue);
            // Reload reads back what was persisted, so the second window starts from the saved
            // values and not from the ones in memory.
            Settings.Default.Reload();
            frm = TestEnv.StartMain();
            Assert.Equal("Logo <&>", frm.txtLogoText.Text);
            Assert.True(frm.chkAskForPassword.Checked);
            Assert.Equal("secret", frm.txtAskForPassword.Text);
            Assert.True(frm.chkMaximumViewTimes.Checked);
            // Checking the view-count limit leaves the reading-time limit unchecked.
            Assert.False(frm.chkMaximumReadingTime.Checked);
            Assert.Equal(7, frm.nudMaximumViewTimes.Value);
            Assert.Equal(4.5m, frm.nudStayDuration.Value);
            Assert.Equal(5, frm.cmbImageTransition.SelectedIndex);
            Assert.Equal(new DateTime(2030, 5, 6), frm.dpViewToDate.Value.Date);
            Assert.True(frm.keepFolderStructureToolStripMenuItem.Checked);
            Assert.True(frm.chkShowPassword.Checked);
            // A width other than -1 shows that the window size was saved on close.
            Assert.NotEqual(-1, Settings.Default.Width);
        }

        [Fact]
        public void TempFolderIsFreshAfterTheGuidIsCleared()
        {
            // Reading TempFolder twice with the GUID unchanged returns the same path. Clearing the
            // GUID gives a different, newly created folder, which is added to the generated
            // temporary files.
            Module.TempFolderGUID = "";
            string first = Module.TempFolder;
            Assert.Equal(first, Module.TempFolder);
            Module.TempFolderGUID = "";
            string second = Module.TempFolder;

            Assert.NotEqual(first, second);
            Assert.True(Directory.Exists(first) && Directory.Exists(second));
            Assert.Contains(second, Module.GeneratedTemporaryFiles);
            // Setting TempFolder directly replaces the generated path.
            Module.TempFolder = dir;
            Assert.Equal(dir, Module.TempFolder);
        }

        [Fact]
        public void GermanIsSavedAndShownAtTheNextStart()
        {
            frm = TestEnv.StartMain();
            try
            {
                // Choosing the second language entry saves it and asks for a restart.
                string output = TestEnv.Console(() => frm.languages1ToolStripMenuItem.DropDownItems[1].PerformClick());
                // Takes the quit message that Application.Exit posted, so that later dialogs stay open.
                Application.DoEvents();

                Assert.Contains(TranslateHelper.Translate("Please restart the application"), output);
                Settings.Default.Reload();
                // The language is stored as its code, not as its display name.
                Assert.Equal("de", Settings.Default.Language);
                frm = TestEnv.StartMain();
                Assert.EndsWith(TranslateHelper.Translate("Trial Version - Unlicensed - Please Buy !").ToUpper(), frm.Text);
                Assert.NotEqual("Same Folder of Document", frm.cmbOutputDir.Items[0]);
                // Text that has no translation comes back unchanged.
                Assert.Equal("Not translated", TranslateHelper.Translate("Not translated"));
            }
            finally
            {
                // Restoring English keeps later tests reading the English texts their asserts
                // expect.
                Settings.Default.Language = "en";
                frmLanguage.SetLanguage();
            }
        }
    
        [Fact]
        public void ListKeepsItsRowsAndShowsNewOnesAfterALanguageChange()
        {
            frm = TestEnv.StartMain(TestEnv.MakePdf(Path.Combine(dir, "a.pdf"), 1, "A"));
            try
            {
                // The language changes while a row is listed. The grid must still hold that row
                // and also show the one added afterwards, two rows in all.
                Invoke("ChangeLanguage", "de");
                frm.AddFile(TestEnv.MakePdf(Path.Combine(dir, "b.pdf"), 1, "B"));

                Assert.Equal(2, frm.dgFiles.Rows.Count);
            }
            finally
            {
                Settings.Default.Language = "en";
                frmLanguage.SetLanguage();
            }
        }
    }
}
