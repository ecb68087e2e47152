/*
 * The partial frmMain class handles the option controls of the main form. Dropped or listed paths
 * go through AddFile or AddFolder into dt, and most option handlers write the control's value into
 * Settings.Default. Logo and watermark handlers then call UpdateLogoText or UpdateLogoWatermark,
 * which call SaveVariables and draw a new preview bitmap into picLogo or picWatermark. Both return
 * early while InSetupOnLoad is set, and the watermark one also while InSelectedWatermarkImage is
 * set, so chains of ValueChanged events don't redraw halfway through.
 * cmbOutputDir_SelectedIndexChanged writes the "Subfolder : <name>" text that
 * btnOpenFolder_Click_1 parses to find the output file, and tsbClearOptions_Click puts every
 * option back to its reset value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;
using System.IO;
using System.IO.Compression;
using System.Diagnostics;
using System.Data;
using System.Text;
using System.Web;
using Microsoft.Win32;
using System.Xml.Serialization;
using System.Drawing.Imaging;
using Ionic.Zip;
using System.Security.Cryptography;
using PdfiumViewer;
using PDFToEXEConverter.Properties;

namespace PDFToEXEConverter
{
    public partial class frmMain : CustomForm
    {
        #region "Drag & Drop EVENTS"

        /// <summary>
        /// Each dropped path is tested on its own: existing files go to AddFile, existing
        /// directories to AddFolder, and anything else is skipped without a message.
        /// </summary>
        private void dgFiles_DragDrop(object sender, DragEventArgs e)
        {
            // Drag data that carries no FileDrop list is ignored.
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false) == true)
            {
                string[] paths = (string[])e.Data.GetData(DataFormats.FileDrop);
                for (int i = 0; i <= paths.Length - 1; i++)
                {
                    try
                    {
                        // The wait cursor is set and cleared once per path. The finally block
                        // resets it even when AddFile or AddFolder throws, and since nothing
                        // catches the exception, it still leaves the handler.
                        Cursor = Cursors.WaitCursor;
                        if (System.IO.File.Exists(paths[i]))
                        {
                            AddFile(paths[i]);
                        }
                        else if (System.IO.Directory.Exists(paths[i]))
                        {
                            AddFolder(paths[i]);
                        }
                    }
                    finally
                    {
                        Cursor = null;
                    }
                }
            }
        }
        

        #endregion
        private void groupBox2_Enter(object sender, EventArgs e)
        {

        }
        private void textBox1_TextChanged(object sender, EventArgs e)
        {

        }
        private void nudStayDuration_ValueChanged(object sender, EventArgs e)
        {

        }
        private void cmbBackgroundMusic_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        private void chkLoopBackgroundMusic_CheckedChanged(object sender, EventArgs e)
        {

        }
        private void cmbImageTransition_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        private void nudStayDurationException_ValueChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// The two FFMPEG menu items act as a radio pair. FFMPEG64Bit stores 1 for the 64-bit
        /// choice and 2 for the 32-bit choice, not a true/false value.
        /// </summary>
        private void useFFMPEG64bitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            useFFMPEG64bitToolStripMenuItem.Checked = true;
            useFFMPEG32bitToolStripMenuItem.Checked = false;
            Settings.Default.FFMPEG64Bit = 1;
        }
        private void useFFMPEG32bitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            useFFMPEG64bitToolStripMenuItem.Checked = false;
            useFFMPEG32bitToolStripMenuItem.Checked = true;
            Settings.Default.FFMPEG64Bit = 2;
        }
        private void pbGetSlides_Click(object sender, EventArgs e)
        {

        }
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The audio picker opens in the folder of the current music path if that file exists. The
        /// choice is written only to the combo text; Settings is not touched here.
        /// </summary>
        private void btnBrowseBackgroundMusic_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = Module.AudioFilesFilter;
            if (System.IO.File.Exists(cmbBackgroundMusic.Text))
            {
                ofd.InitialDirectory = System.IO.Path.GetDirectoryName(cmbBackgroundMusic.Text);
            }
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                cmbBackgroundMusic.Text = ofd.FileName;
            }
        }
        /// <summary>
        /// Shown modally with this form as owner, so the main form waits until the output format
        /// dialog closes.
        /// </summary>
        private void outputFormatToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmOutputFormat f = new frmOutputFormat();
            f.ShowDialog(this);
        }
        /// <summary>
        /// Releasing either Shift key clears ucVideoImage.SelectingShiftImages; no other key
        /// affects it.
        /// </summary>
        private void frmMain_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ShiftKey)
            {
                ucVideoImage.SelectingShiftImages = false;
            }
        }
        private void tsbMoveUp_Click(object sender, EventArgs e)
        {

        }
        private void tsbMoveDown_Click(object sender, EventArgs e)
        {

        }
        private void UpdateSlideNumbers()
        {

        }
        /// <summary>
        /// The chosen color goes into two places: the button's BackColor, which acts as a color
        /// swatch, and Settings.Default.BackgroundColor. FullOpen shows the custom color part of
        /// the dialog at once.
        /// </summary>
        private void btnBackgroundColor_Click(object sender, EventArgs e)
        {
            ColorDialog cd = new ColorDialog();
            cd.FullOpen = true;
            cd.Color = btnBackgroundColor.BackColor;
            if (cd.ShowDialog() == DialogResult.OK)
            {
                btnBackgroundColor.BackColor = cd.Color;
                Settings.Default.BackgroundColor = cd.Color;
            }
        }
        private void chkRotateEXIF_CheckedChanged(object sender, EventArgs e)
        {
            Settings.Default.RotateImageEXIF = chkRotateEXIF.Checked;
        }
        /// <summary>
        /// Only the two duration spinners are copied into Settings here.
        /// </summary>
        private void tsbNarrate_Click(object sender, EventArgs e)
        {
            Settings.Default.EffectDuration = nudEffectDuration.Value;
            Settings.Default.StayDuration = nudStayDuration.Value;
        }
        /// <summary>
        /// Unlike btnBrowseBackgroundMusic_Click, this variant preselects the current file itself
        /// rather than only its folder.
        /// </summary>
        private void btnBrowseBackgroundMusic_Click_1(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = Module.AudioFilesFilter;
            if (cmbBackgroundMusic.Text != string.Empty && System.IO.File.Exists(cmbBackgroundMusic.Text))
            {
                ofd.FileName = cmbBackgroundMusic.Text;
            }
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                cmbBackgroundMusic.Text = ofd.FileName;
            }
        }
        /// <summary>
        /// Every message, MM_MCINOTIFY included, reaches base.WndProc after the switch, so normal
        /// form message handling is kept.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case MM_MCINOTIFY:
                    if (m.WParam.ToInt32() == 1)
                    {
                    }
                    break;
                default:
                    break;
            }
            base.WndProc(ref m);
        }
        /// <summary>
        /// Keeps the extension of txtFilename in step with the ZIP option. "show.exe" becomes
        /// "show.zip" when the box is checked and goes back when it is unchecked. EndsWith is
        /// case-sensitive here, so "SHOW.EXE" is left as it is.
        /// </summary>
        private void chkZIPSlideshow_CheckedChanged(object sender, EventArgs e)
        {
            if (chkZIPSlideshow.Checked == true)
            {
                if (txtFilename.EndsWith(".exe"))
                {
                    // Exactly the four characters of the old extension are cut off before the new
                    // one is appended.
                    txtFilename = txtFilename.Substring(0, txtFilename.Length - ".exe".Length) + ".zip";
                }
            }
            else
            {
                if (txtFilename.EndsWith(".zip"))
                {
                    txtFilename = txtFilename.Substring(0, txtFilename.Length - ".zip".Length) + ".exe";
                }
            }
        }
        /// <summary>
        /// A checked box shows the password as plain text; an unchecked one masks it with the
        /// system password character.
        /// </summary>
        private void chkShowPassword_Click(object sender, EventArgs e)
        {
            txtAskForPassword.UseSystemPasswordChar = !chkShowPassword.Checked;
        }
        /// <summary>
        /// Shared by all logo position buttons. Each button's Tag holds its position number as
        /// text, and a Tag that isn't an integer string makes int.Parse throw before anything is
        /// saved.
        /// </summary>
        private void rdLogoPosition_Click(object sender, EventArgs e)
        {
            RadioButton rb = (RadioButton)sender;
            Settings.Default.LogoPosition = int.Parse(rb.Tag.ToString());
            rb.Checked = true;
            UpdateLogoText();
        }
        /// <summary>
        /// The dialog starts from the saved logo font. Only OK stores the new font and redraws the
        /// preview.
        /// </summary>
        private void btnLogoFont_Click(object sender, EventArgs e)
        {
            FontDialog fd = new FontDialog();
            fd.Font = Settings.Default.LogoFont;
            if (fd.ShowDialog() == DialogResult.OK)
            {
                Settings.Default.LogoFont = fd.Font;
                UpdateLogoText();
            }
        }
        private void btnLogoFontColor_Click(object sender, EventArgs e)
        {
            ColorDialog cd = new ColorDialog();
            cd.Color = Settings.Default.LogoFontColor;
            cd.FullOpen = true;
            if (cd.ShowDialog() == DialogResult.OK)
            {
                btnLogoFontColor.BackColor = cd.Color;
                Settings.Default.LogoFontColor = cd.Color;
                UpdateLogoText();
            }
        }
        /// <summary>
        /// Draws the logo text preview. It does nothing during form load, and SaveVariables runs
        /// before the Settings.Default values below are read, so whatever it copies into Settings
        /// shows up in the preview.
        /// </summary>
        private void UpdateLogoText()
        {
            if (InSetupOnLoad == true) return;
            SaveVariables();
            // A blank bitmap the size of picLogo is passed to AddLogoText, and the image it
            // returns replaces bmp as the one to display.
            Image bmp = new Bitmap(picLogo.Width, picLogo.Height);
            bmp = LogoTextWriter.AddLogoText(bmp, Settings.Default.LogoText, Settings.Default.LogoPosition, Settings.Default.LogoOffsetX, Settings.Default.LogoOffsetY);
            // The old preview is disposed to release its GDI handle. Image is set to null first so
            // the picture box never paints a disposed image.
            if (picLogo.Image != null)
            {
                picLogo.Image.Dispose();
                picLogo.Image = null;
            }
            picLogo.Image = bmp;
        }
        /// <summary>
        /// InSelectedWatermarkImage is raised while the spinners are reset, so their ValueChanged
        /// handlers reach UpdateLogoWatermark and return at once. A single redraw follows after
        /// finally. If loading fails, the message is shown and return skips the redraw, while
        /// finally still lowers the flag.
        /// </summary>
        private void btnWatermarkImage_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "PNG Files (*.png)|*.png|JPG Files (*jpeg;*.jpg)|*.jpeg;*.jpg|GIF Files (*.gif)|*.gif|Bitmap Files (*.bmp)|*.bmp|TIFF Files (*.tiff)|*.tiff|All Files (*.*)|*.*";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    InSelectedWatermarkImage = true;
                    Image ImageOriginal = Image.FromFile(ofd.FileName);
                    // The loaded image is shown as is for now. It is disposed later, when
                    // UpdateLogoWatermark replaces it with the rendered preview.
                    picWatermark.Image = ImageOriginal;
                    // The path is set before nudWatermarkSize changes, so the size handler fired
                    // by the next line finds a valid file. The two lines after it then overwrite
                    // width and height with the image's full pixel size.
                    txtWatermarkImage.Text = ofd.FileName;
                    nudWatermarkSize.Value = 100;
                    nudWatermarkWidth.Value = ImageOriginal.Width;
                    nudWatermarkHeight.Value = ImageOriginal.Height;
                    Settings.Default.WatermarkLogoFilepath = ofd.FileName;
                }
                catch
                {
                    Module.ShowMessage("Please specify a valid Image !");
                    return;
                }
                finally
                {
                    InSelectedWatermarkImage = false;
                }
                UpdateLogoWatermark();
            }
        }
        /// <summary>
        /// Empty or missing paths are checked before the flags. That way clearing the path always
        /// blanks the preview, even during load or while an image is being selected.
        /// </summary>
        private void UpdateLogoWatermark()
        {
            if (txtWatermarkImage.Text.Trim() == string.Empty || System.IO.File.Exists(txtWatermarkImage.Text) == false)
            {
                picWatermark.Image = null;
                return;
            }

            if (InSelectedWatermarkImage == true || InSetupOnLoad == true) return;
            SaveVariables();
            // A blank bitmap the size of picWatermark goes to WatermarkHelper together with every
            // watermark setting, and the returned bitmap becomes the preview.
            Bitmap bmp = new Bitmap(picWatermark.Width, picWatermark.Height);
            bmp = WatermarkHelper.AddWatermark(bmp, Settings.Default.WatermarkLogoPosition, Settings.Default.WatermarkLogoWidth, Settings.Default.WatermarkLogoHeight, Settings.Default.WatermarkLogoOpacity, Settings.Default.WatermarkLogoOffsetX, Settings.Default.WatermarkLogoOffsetY, Settings.Default.WatermarkLogoFilepath);
            if (picWatermark.Image != null)
            {
                picWatermark.Image.Dispose();
                picWatermark.Image = null;
            }
            picWatermark.Image = bmp;
        }
        /// <summary>
        /// Same pattern as rdLogoPosition_Click: the Tag text is parsed into WatermarkLogoPosition,
        /// and a non-integer Tag throws.
        /// </summary>
        private void rdWatermarkPosition_Click(object sender, EventArgs e)
        {
            RadioButton rb = (RadioButton)sender;
            Settings.Default.WatermarkLogoPosition = int.Parse(rb.Tag.ToString());
            rb.Checked = true;
            UpdateLogoWatermark();
        }
        /// <summary>
        /// Setting the spinner raises nudWatermarkOpacity_ValueChanged, which writes the same value
        /// back to the track bar. TrackBar.Scroll is raised only by user input, so the exchange
        /// stops there, and one drag step renders the preview twice.
        /// </summary>
        private void tbWatermarkOpacity_Scroll(object sender, EventArgs e)
        {
            nudWatermarkOpacity.Value = tbWatermarkOpacity.Value;
            Settings.Default.WatermarkLogoOpacity = tbWatermarkOpacity.Value;
            UpdateLogoWatermark();
        }
        private void nudWatermarkOpacity_ValueChanged(object sender, EventArgs e)
        {
            // Casting to int drops any fraction the spinner holds before it reaches the track bar.
            tbWatermarkOpacity.Value = (int)nudWatermarkOpacity.Value;
            Settings.Default.WatermarkLogoOpacity = tbWatermarkOpacity.Value;
            UpdateLogoWatermark();
        }
        /// <summary>
        /// Turns the size percentage into pixel sizes based on the watermark file's own dimensions.
        /// Nothing happens unless the path points to an existing file.
        /// </summary>
        private void tbWatermarkSize_Scroll(object sender, EventArgs e)
        {
            if (txtWatermarkImage.Text.Trim() == string.Empty || System.IO.File.Exists(txtWatermarkImage.Text) == false)
            {
                return;
            }
            nudWatermarkSize.Value = tbWatermarkSize.Value;
            Settings.Default.WatermarkLogoSize = tbWatermarkSize.Value;

            decimal Percent = tbWatermarkSize.Value;
            decimal ImageWidth = 0;
            decimal ImageHeight = 0;
            try
            {
                // The file is opened only to read its size, then disposed. If it can't be read,
                // the sizes stay 0 and the clamp below gives 1 by 1.
                Image ImageOriginal = Image.FromFile(txtWatermarkImage.Text);
                ImageWidth = ImageOriginal.Width;
                ImageHeight = ImageOriginal.Height;
                ImageOriginal.Dispose();
            }
            catch
            {
            }
            // Example: 50 percent of a 400 by 300 image gives 200 by 150. With 33 percent of 100
            // pixels, 33/100 is exact in decimal and gives 33. Any fraction is cut off by the int
            // cast.
            decimal WatermarkWidth = Percent / 100 * ImageWidth;
            decimal WatermarkHeight = Percent / 100 * ImageHeight;
            // Each of these two assignments raises its spinner's ValueChanged handler, which
            // redraws the preview. One size change can therefore render several times before the
            // final call below.
            nudWatermarkWidth.Value = (int)Math.Max(1, WatermarkWidth);
            nudWatermarkHeight.Value = (int)Math.Max(1, WatermarkHeight);
            UpdateLogoWatermark();
        }
        private void nudWatermarkSize_ValueChanged(object sender, EventArgs e)
        {
            if (txtWatermarkImage.Text.Trim() == string.Empty || System.IO.File.Exists(txtWatermarkImage.Text) == false)
            {
                return;
            }
            // The spinner value is clamped to the track bar's Maximum, because a larger
            // TrackBar.Value would throw. The clamped value is what gets saved and scaled, while
            // the spinner itself keeps what was typed.
            tbWatermarkSize.Value = Math.Min(tbWatermarkSize.Maximum, (int)nudWatermarkSize.Value);
            Settings.Default.WatermarkLogoSize = tbWatermarkSize.Value;
            decimal Percent = tbWatermarkSize.Value;
            decimal ImageWidth = 0;
            decimal ImageHeight = 0;
            try
            {
                Image ImageOriginal = Image.FromFile(txtWatermarkImage.Text);
                ImageWidth = ImageOriginal.Width;
                ImageHeight = ImageOriginal.Height;
                ImageOriginal.Dispose();
            }
            catch
            {
            }
            decimal WatermarkWidth = Percent / 100 * ImageWidth;
            decimal WatermarkHeight = Percent / 100 * ImageHeight;
            nudWatermarkWidth.Value = (int)Math.Max(1, WatermarkWidth);
            nudWatermarkHeight.Value = (int)Math.Max(1, WatermarkHeight);
            UpdateLogoWatermark();
        }
        private void txtLogoText_TextChanged(object sender, EventArgs e)
        {
            UpdateLogoText();
        }
        private void nudWatermarkWidth_ValueChanged(object sender, EventArgs e)
        {
            UpdateLogoWatermark();
        }
        /// <summary>
        /// Emptying the path makes UpdateLogoWatermark blank the preview.
        /// Settings.Default.WatermarkLogoFilepath is not cleared here.
        /// </summary>
        private void btnWatermarkImageClear_Click(object sender, EventArgs e)
        {
            txtWatermarkImage.Text = "";
            UpdateLogoWatermark();
        }
        /// <summary>
        /// Only the path box and the preview are cleared.
        /// </summary>
        private void btnClearEXEIcon_Click(object sender, EventArgs e)
        {
            txtEXEIcon.Text = "";
            picEXEIcon.Image = null;
        }
        /// <summary>
        /// .ico files are read through Icon. Other images are turned into an icon handle and back
        /// into a bitmap, so the preview looks like the icon would. Any failure shows one message,
        /// and the path already written to txtEXEIcon stays there.
        /// </summary>
        private void btnBrowseEXEIcon_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Icon Files (*.ico)|*.ico|PNG Files (*.png)|*.png|JPG Files (*jpeg;*.jpg)|*.jpeg;*.jpg|GIF Files (*.gif)|*.gif|Bitmap Files (*.bmp)|*.bmp|TIFF Files (*.tiff)|*.tiff|All Files (*.*)|*.*";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    txtEXEIcon.Text = ofd.FileName;
                    if (ofd.FileName.ToLower().EndsWith(".ico"))
                    {
                        picEXEIcon.Image = new Icon(ofd.FileName).ToBitmap();
                    }
                    else
                    {
                        Bitmap bmp = (Bitmap)Image.FromFile(ofd.FileName);
                        Bitmap icon = Icon.FromHandle(bmp.GetHicon()).ToBitmap();
                        // The source bitmap can be disposed here because the preview uses the copy
                        // made by ToBitmap.
                        bmp.Dispose();
                        picEXEIcon.Image = icon;
                    }
                }
                catch
                {
                    Module.ShowMessage("Please specify a valid Icon Image !");
                }
            }
        }
        private void btnSplashScreenFontColor_Click(object sender, EventArgs e)
        {
            ColorDialog cd = new ColorDialog();
            cd.Color = Settings.Default.SplashScreenTextColor;
            cd.FullOpen = true;
            if (cd.ShowDialog() == DialogResult.OK)
            {
                btnSplashScreenFontColor.BackColor = cd.Color;
                Settings.Default.SplashScreenTextColor = cd.Color;
            }

        }
        private void btnSplashScreenBackColor_Click(object sender, EventArgs e)
        {
            ColorDialog cd = new ColorDialog();
            cd.Color = Settings.Default.SplashScreenBackColor;
            cd.FullOpen = true;
            if (cd.ShowDialog() == DialogResult.OK)
            {
                btnSplashScreenBackColor.BackColor = cd.Color;
                Settings.Default.SplashScreenBackColor = cd.Color;
            }
        }
        /// <summary>
        /// The helper program is looked up next to the application's own executable. If it isn't
        /// there, a message naming the full path is shown instead of starting it.
        /// </summary>
        private void btnViewMachineSignatures_Click(object sender, EventArgs e)
        {
            string GetMachineSignatureFileName = System.IO.Path.Combine(Application.StartupPath, "GetMachineSignature.exe");
            if (System.IO.File.Exists(GetMachineSignatureFileName) == false)
            {
                Module.ShowMessage("Error could not find File :" + GetMachineSignatureFileName);
                return;
            }
            Process.Start(GetMachineSignatureFileName);
        }
        private void cmbOutputDir_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Entry 1, "Subfolder of Document", asks for the name and leaves the
            // "Subfolder : <name>" form that the conversion reads. A choice restored at start,
            // Cancel or an empty name go back to "Same Folder of Document".
            if (cmbOutputDir.SelectedIndex != 1) return;
            frmSubfolder f = new frmSubfolder();
            if (!InSetupOnLoad && f.ShowDialog(this) == DialogResult.OK && f.txtSubfolder.Text.Trim() != string.Empty)
            {
                // Builds the text as the translated "Subfolder", then " : ", then the trimmed
                // name, for example "Subfolder : out". btnOpenFolder_Click_1 removes that exact
                // prefix again.
                cmbOutputDir.Text = TranslateHelper.Translate("Subfolder") + " : " + f.txtSubfolder.Text.Trim();
            }
            else
            {
                // This assignment raises this handler a second time, and that call returns at once
                // because the index is no longer 1.
                cmbOutputDir.SelectedIndex = 0;
            }
        }
        /// <summary>
        /// The chosen folder is stored through OutputFolderHelper and combo entry 4 is selected.
        /// That selection change runs cmbOutputDir_SelectedIndexChanged, which ignores any index
        /// other than 1.
        /// </summary>
        private void btnChangeFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                OutputFolderHelper.SaveOutputFolder(fbd.SelectedPath);
                cmbOutputDir.SelectedIndex = 4;
            }
        }
        /// <summary>
        /// Only acts when the combo text is an existing directory. Entries such as "Same Folder of
        /// Document" do nothing here.
        /// </summary>
        private void btnOpenFolder_Click(object sender, EventArgs e)
        {
            if (cmbOutputDir.Text.Trim() != string.Empty && System.IO.Directory.Exists(cmbOutputDir.Text))
            {
                Process.Start(cmbOutputDir.Text);
            }
        }
        /// <summary>
        /// Starts browsing from the current folder when the combo text is one. It saves the choice
        /// but leaves the combo selection as it is.
        /// </summary>
        private void btnChangeFolder_Click_1(object sender, EventArgs e)
        {
            FolderBrowserDialog f = new FolderBrowserDialog();
            if (cmbOutputDir.Text != string.Empty && System.IO.Directory.Exists(cmbOutputDir.Text))
            {
                f.SelectedPath = cmbOutputDir.Text;
            }
            if (f.ShowDialog() == DialogResult.OK)
            {
                OutputFolderHelper.SaveOutputFolder(f.SelectedPath);
            }
        }
        /// <summary>
        /// Shows the expected output file in Explorer for the current row, or the first row if no
        /// row is current. For C:\docs\report.pdf with pattern "[FILENAME]_v" and "Subfolder :
        /// out", the path is C:\docs\out\report_v.exe. ".exe" is always the extension appended
        /// here.
        /// </summary>
        private void btnOpenFolder_Click_1(object sender, EventArgs e)
        {
            if (dgFiles.Rows.Count == 0)
            {
                Module.ShowMessage("Please add a Document first !");
                return;
            }
            string OutputDir = "";
            string PDFFilename = "";
            string OutputFilepath = "";
            PDFFilename = (dgFiles.CurrentRow ?? dgFiles.Rows[0]).Cells["colFullFilePath"].Value.ToString();
            // Three cases follow, chosen by the combo text: the document's own folder, a
            // "Subfolder : <name>" below that folder, or any other text used as the folder itself.
            if (Instance.cmbOutputDir.Text.Trim() == TranslateHelper.Translate("Same Folder of Document"))
            {
                OutputDir = System.IO.Path.GetDirectoryName(PDFFilename);
                OutputFilepath = System.IO.Path.Combine(OutputDir, txtEXEFilename.Text.Replace("[FILENAME]", System.IO.Path.GetFileNameWithoutExtension(PDFFilename)) + ".exe");
            }
            else if(Instance.cmbOutputDir.Text.StartsWith(TranslateHelper.Translate("Subfolder") + " : "))
            {
                // The prefix length comes from the translated text, so the subfolder name is cut
                // out correctly in any interface language.
                int prefixLength = (TranslateHelper.Translate("Subfolder") + " : ").Length;
                string sub = Instance.cmbOutputDir.Text.Substring(prefixLength);
                OutputFilepath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(PDFFilename) + "\\" + sub, txtEXEFilename.Text.Replace("[FILENAME]", System.IO.Path.GetFileNameWithoutExtension(PDFFilename)) + ".exe");
            }
            else
            {
                OutputFilepath = System.IO.Path.Combine(Instance.cmbOutputDir.Text, txtEXEFilename.Text.Replace("[FILENAME]", System.IO.Path.GetFileNameWithoutExtension(PDFFilename)) + ".exe");
            }
            // If the file doesn't exist yet and the path isn't a directory, the containing folder
            // is used instead. Explorer then selects that folder inside its parent.
            if (System.IO.File.Exists(OutputFilepath) == false)
            {
                if (System.IO.Directory.Exists(OutputFilepath) == false)
                {
                    OutputFilepath = System.IO.Path.GetDirectoryName(OutputFilepath);
                }
            }
            // "/e, /select," opens Explorer with the given item highlighted. The path is quoted so
            // spaces don't split it.
            string argument = string.Format("/e, /select, \"{0}\"", OutputFilepath);
            ProcessStartInfo info = new ProcessStartInfo();
            info.FileName = "explorer";
            info.UseShellExecute = true;
            info.Arguments = argument;
            Process.Start(info);
        }
        /// <summary>
        /// Shows the current list as text, one path per line. On OK the list is rebuilt from the
        /// edited lines: each trimmed line that is an existing file or folder is added again, and
        /// all other lines are dropped without notice. Cancel leaves dt unchanged.
        /// </summary>
        private void enterFileListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string FileList = "";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                FileList += dt.Rows[i]["fullfilepath"].ToString() + "\r\n";
            }
            frmMultipleFiles f = new frmMultipleFiles(false, FileList);
            if (f.ShowDialog() == DialogResult.OK)
            {
                dt.Rows.Clear();
                for (int i = 0; i < f.txtFiles.Lines.Length; i++)
                {
                    if (System.IO.File.Exists(f.txtFiles.Lines[i].Trim()) == true)
                    {
                        AddFile(f.txtFiles.Lines[i].Trim());
                    }
                    else if (System.IO.Directory.Exists(f.txtFiles.Lines[i].Trim()) == true)
                    {
                        AddFolder(f.txtFiles.Lines[i].Trim());
                    }
                }
            }
        }
        /// <summary>
        /// An empty list is reported before any dialog opens. The text file is overwritten, not
        /// appended, and written in Encoding.Default.
        /// </summary>
        private void saveCurrentFileListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog sd = new SaveFileDialog();
            if (dt.Rows.Count == 0)
            {
                Module.ShowMessage("Current Selection is Empty !");
                return;
            }
            sd.FileName = "";
            sd.Filter = "Text Files (*.txt)|*.txt";
            if (sd.ShowDialog() == DialogResult.OK)
            {
                using (var b = new StreamWriter(sd.FileName, false, Encoding.Default))
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        b.WriteLine(dt.Rows[i]["fullfilepath"].ToString());
                    }
                }
            }
        }
        /// <summary>
        /// Only the chosen file name is passed on; the ExcelImporter call does the importing.
        /// </summary>
        private void importListFromExcelFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.FileName = "";
            ofd.Filter = "Excel Files (*.xls;*.xlsx;*.xlt)|*.xls;*.xlsx;*.xlt";
            ofd.Multiselect = false;
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                ExcelImporter ie = new ExcelImporter();
                ie.ImportListExcel(ofd.FileName);
            }

        }
        private void youtubeChannelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID");
        }
        /// <summary>
        /// Puts every option back to its reset value and empties the file list. Permissions default
        /// to allowed and restrictions to off, and counters and time limits go back to 1.
        /// </summary>
        private void tsbClearOptions_Click(object sender, EventArgs e)
        {
            dt.Rows.Clear();
            cmbOutputDir.SelectedIndex = 0;
            chkUACAdmin.Checked = false;
            chkPreventModification.Checked = false;
            chkMaximumViewTimes.Checked = false;
            chkExpireAfter.Checked = false;
            nudExpireAfterDays.Value = 1;
            nudExpireAfterHours.Value = 1;
            nudExpireAfterMinutes.Value = 1;
            nudExpireAfterSeconds.Value = 1;
            // Checked is cleared again after Value is set, so the picker ends up unchecked
            // whatever the Value assignment did.
            dpViewFromDate.Checked = false;
            dpViewFromDate.Value = DateTime.Now;
            dpViewFromDate.Checked = false;
            dpViewToDate.Checked = false;
            dpViewToDate.Value = DateTime.Now;
            dpViewToDate.Checked = false;
            dpViewFromTime.Checked = false;
            dpViewFromTime.Value = DateTime.Now;
            dpViewFromTime.Checked = false;
            dpViewToTime.Checked = false;
            dpViewToTime.Value = DateTime.Now;
            dpViewToTime.Checked = false;
            chkViewUsernames.Checked = false;
            txtViewUsernames.Text = "";
            chkViewDomainNames.Checked = false;
            txtViewDomainNames.Text = "";
            chkViewComputerNames.Checked = false;
            txtViewComputerNames.Text = "";
            chkViewMachineSignature.Checked = false;
            txtViewMachineSignatures.Text = "";
            txtEXEIcon.Text = "";
            picEXEIcon.Image = null;
            txtMessageStart.Text = "";
            txtMessageExit.Text = "";
            txtAboutBox.Text = "";
            txtWindowTitle.Text = "";
            chkShowSplashScreen.Checked = false;
            txtSplashScreenText.Text = "";
            chkAskForPassword.Checked = false;
            txtAskForPassword.Text = "";
            chkShowPassword.Checked = false;
            chkAllowViewFullscreen.Checked = true;
            chkAllowCopyScreen.Checked = true;
            chkAllowSaveImage.Checked = true;
            chkAllowViewDocumentProperties.Checked = true;
            chkAllowPrint.Checked = true;
            chkAllowExportImages.Checked = true;
            chkAllowDrawing.Checked = true;
            chkEncryptImages.Checked = false;
            chkMaximumViewTimes.Checked = false;
            nudMaximumViewTimes.Value = 1;
            nudMaximumPrintTimes.Value = 1;
            chkMaximumReadingTime.Checked = false;
            nudMaxReadingHours.Value = 1;
            nudMaxReadingMinutes.Value = 1;
            nudMaxReadingSeconds.Value = 1;
            chkMaximumViewTimes.Checked = false;
            nudMaximumViewTimes.Value = 1;
            nudMaximumPrintTimes.Value = 1;
            chkMaximumPrintTimes.Checked = false;
            txtLogoText.Text = "";
            nudLogoOffsetX.Value = 0;
            nudLogoOffsetY.Value = 0;
            picLogo.Image = null;
            rdLogoTopLeft.Checked = false;
            rdLogoTopCenter.Checked = false;
            rdLogoTopRight.Checked = false;
            rdLogoMiddleLeft.Checked = false;
            rdLogoMiddleCenter.Checked = false;
            rdLogoMiddleRight.Checked = false;
            rdLogoBottomLeft.Checked = false;
            rdLogoBottomCenter.Checked = false;
            // rdLogoBottomRight and rdWatermarkBottomRight are the default positions for the logo
            // and the watermark after a reset.
            rdLogoBottomRight.Checked = true;
            // Setting Checked in code doesn't raise Click, so rdLogoPosition_Click doesn't run.
            // The position has to be written to Settings here.
            Settings.Default.LogoPosition = int.Parse(rdLogoBottomRight.Tag.ToString());
            nudWatermarkOffsetX.Value = 0;
            nudWatermarkOffsetY.Value = 0;
            nudWatermarkOpacity.Value = 100;
            // Called directly because ValueChanged doesn't fire when the value was already 100,
            // and this way the track bar and Settings are still updated.
            this.nudWatermarkOpacity_ValueChanged(null, null);
            nudWatermarkSize.Value = 100;
            // This runs while txtWatermarkImage still holds the old path. With a valid image it
            // recomputes width and height, which the next two lines then set to 1.
            this.nudWatermarkSize_ValueChanged(null, null);
            nudWatermarkWidth.Value = 1;
            nudWatermarkHeight.Value = 1;
            txtWatermarkImage.Text = "";
            rdWatermarkBottomRight.Checked = true;
            // Written directly for the same reason as the logo position: setting Checked doesn't
            // run the Click handler.
            Settings.Default.WatermarkLogoPosition = int.Parse(rdWatermarkBottomRight.Tag.ToString());
            rdWatermarkBottomCenter.Checked = false;
            rdWatermarkBottomLeft.Checked = false;
            rdWatermarkMiddleRight.Checked = false;
            rdWatermarkMiddleCenter.Checked = false;
            rdWatermarkMiddleLeft.Checked = false;
            rdWatermarkTopRight.Checked = false;
            rdWatermarkTopCenter.Checked = false;
            rdWatermarkTopLeft.Checked = false;
            // "[FILENAME]" is the token that btnOpenFolder_Click_1 replaces with the document's
            // name.
            txtEXEFilename.Text = "[FILENAME]";
            cmbBackgroundMusic.Text = "";
            cmbVolume.Text = "";
            chkShowFullScreen.Checked = false;
            chkZIPSlideshow.Checked = false;
            chkEmailSlideshow.Checked = false;
            // The swatch and the saved setting are reset together so they stay the same.
            btnBackgroundColor.BackColor = System.Drawing.Color.Black;
            Settings.Default.BackgroundColor = btnBackgroundColor.BackColor;
        }
        private void tabPage1_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// "As is" and an explicit width or height exclude each other. Unchecking chkWidth and
        /// chkHeight raises their handler with Checked false, which does nothing, so the two
        /// handlers never loop.
        /// </summary>
        private void chkImageSizeAsIs_CheckedChanged(object sender, EventArgs e)
        {
            if (chkImageSizeAsIs.Checked == true)
            {
                chkWidth.Checked = false;
                chkHeight.Checked = false;
            }
        }
        /// <summary>
        /// Works through sender, so the same handler can serve more than one size box.
        /// </summary>
        private void chkWidth_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = (CheckBox)sender;
            if (cb.Checked == true)
            {
                chkImageSizeAsIs.Checked = false;
            }
        }
        /// <summary>
        /// Shown modeless with this form as owner, so the main form stays usable while it is open.
        /// </summary>
        private void commandLineArgumentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var f = new frmMessage(true);
            f.Show(this);
        }
        private void nudLogoOffsetX_ValueChanged(object sender, EventArgs e)
        {
            UpdateLogoText();
        }
        private void nudWatermarkOffsetY_ValueChanged(object sender, EventArgs e)
        {
            UpdateLogoWatermark();
        }
        private void nudWatermarkWidth_ValueChanged_1(object sender, EventArgs e)
        {
            UpdateLogoWatermark();
        }
        /// <summary>
        /// The previews are redrawn on resize because their bitmaps are sized to the picture boxes.
        /// Nothing is redrawn while the form is minimized.
        /// </summary>
        private void frmMain_Resize(object sender, EventArgs e)
        {
            if (WindowState != FormWindowState.Minimized)
            {
                UpdateLogoText();
                UpdateLogoWatermark();
            }
        }
        /// <summary>
        /// Disposes the designer's components container before the base form runs its own cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
