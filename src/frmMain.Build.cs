/*
 * Handles the main form's closing and the build of a standalone slideshow executable from a list
 * of image files. On closing, the form asks for confirmation unless InExit is set. It then removes
 * the temporary folders listed in Module.GeneratedTemporaryFiles and copies the option controls
 * back into Settings.Default before saving. CreateEXESlideshow drives the build: it unpacks a
 * template project into Module.TempFolder, writes project.xml, and has CreateCsProj process and
 * embed each image and any music into a generated myProject.csproj. It then runs MSBuild, copies
 * or zips the built executable to the requested path and clears the temporary folder with
 * DeleteDirectory. CreateCsProj reads most of its options from Settings.Default, not from the
 * controls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using PDFToEXEConverter.Properties;
using Ionic.Zip;
using Excel = Microsoft.Office.Interop.Excel;
using System.Globalization;
using Microsoft.Win32;

namespace PDFToEXEConverter
{
	public partial class frmMain : CustomForm
	{
		private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
		{
			// When InExit is set, the confirmation is skipped and closing always goes on to
			// cleanup and saving.
			if (!InExit)
			{
				DialogResult dr = Module.ShowQuestionDialog(TranslateHelper.Translate("Are you sure that you want to exit the application ?"), TranslateHelper.Translate("Are you sure that you want to exit ?"));
				if (dr != DialogResult.Yes)
				{
					// Cancelling here returns before any cleanup or settings save, so the form
					// stays open with its temporary folders and unsaved settings intact.
					e.Cancel = true;
					return;
				}
			}

			// Entries that are not existing directories are skipped. Each step has its own empty
			// catch, so one locked file or folder does not stop the others from being removed or
			// the settings from being saved.
			for (int i = 0; i < Module.GeneratedTemporaryFiles.Count; i++)
			{
				try
				{
					if (Directory.Exists(Module.GeneratedTemporaryFiles[i]))
					{
						// first delete the files
						string[] fs = Directory.GetFiles(Module.GeneratedTemporaryFiles[i]);
						// Only the top-level files are deleted, not subfolders.
						for (int f = 0; f < fs.Length; f++)
						{
							try 
							{
								Module.DeleteFileInfo(fs[f]);
							}
							catch
							{ 
							}
						}

						// next delete the folder
						try
						{
							DirectoryInfo di = new DirectoryInfo(Module.GeneratedTemporaryFiles[i]);
							di.Attributes = FileAttributes.Normal;
							// DirectoryInfo.Delete without recursion throws if anything is left
							// inside; the catch then leaves the folder in place. The attributes
							// are set to Normal first so that a read-only flag does not block the
							// delete.
							di.Delete();
						}
						catch
						{ 
						}
					}
				}
				catch
				{ 
				}
			}

			Settings.Default.ZIPPackage = chkZIPSlideshow.Checked;

			Settings.Default.ExploreDocumentOnFinish = exploreFirstOutputDocumentToolStripMenuItem.Checked;
			Settings.Default.KeepFolderStructure = keepFolderStructureToolStripMenuItem.Checked;

			Settings.Default.StayDuration = nudStayDuration.Value;
			Settings.Default.ImageTransition = cmbImageTransition.SelectedIndex;

			Settings.Default.LoopBackgroundMusic = chkLoopBackgroundMusic.Checked;
			Settings.Default.BackgroundMusic = cmbBackgroundMusic.Text;

			Settings.Default.ImageAlign = cmbImageAlign.SelectedIndex;
			Settings.Default.SizeMode = cmbSizeMode.SelectedIndex;

            // Keeps a most-recently-used list of music files: the current choice is moved to the
            // front of the combo box items. For example, items a, b, c with b chosen become b, a,
            // c.
            int musicIndex = -1;
            for (int i = 0; i < cmbBackgroundMusic.Items.Count; i++)
            {
                if (Settings.Default.BackgroundMusic == cmbBackgroundMusic.Items[i].ToString())
                {
                    musicIndex = i;
                    break;
                }
            }

            if (musicIndex != -1)
            {
                cmbBackgroundMusic.Items.RemoveAt(musicIndex);
            }
            // The current text is inserted even when it is empty or was typed rather than picked,
            // so it always becomes item 0.
            cmbBackgroundMusic.Items.Insert(0, Settings.Default.BackgroundMusic);
            
            string s = "";
            // At most the first 10 items are saved, joined with "|||". For example, b, a, c gives
            // "b|||a|||c".
            for (int i = 0; i < cmbBackgroundMusic.Items.Count && i < 10; i++)
            {
                if (i != 0)
                {
                    s += "|||";
                }
                s += cmbBackgroundMusic.Items[i].ToString();
            }
            Settings.Default.LastBackgroundMusic = s;

			Settings.Default.EffectDuration = nudEffectDuration.Value;
			Settings.Default.ExtendVideoAudio = chkExtendVideoAudio.Checked;
			Settings.Default.BackgroundMusicVolume = cmbVolume.Text;

			Settings.Default.EmailSlideshow = chkEmailSlideshow.Checked;
			Settings.Default.LoopSlideshow = chkLoopSlideshow.Checked;
			Settings.Default.ShowFullScreen = chkShowFullScreen.Checked;

			// The "show password" option is stored as the inverse of UseSystemPasswordChar: masked
			// text means false.
			Settings.Default.ShowAskForPassword = !txtAskForPassword.UseSystemPasswordChar;
			Settings.Default.AskForPassword = chkAskForPassword.Checked;
			string password = txtAskForPassword.Text;
			if (password != string.Empty)
			{
                // A non-empty password is stored only in encrypted form; an empty box stores an
                // empty value.
                Settings.Default.AskForPasswordValue = EncryptHelper.EncryptString(password, "RESTRICTIONS_KEY_PLACEHOLDER");
			}
			else
			{
				Settings.Default.AskForPasswordValue = "";
			}

			Settings.Default.EncryptImages = chkEncryptImages.Checked;
			// This setting is stored as the negation of the checkbox state.
			Settings.Default.AllowCopyScreen = !chkAllowCopyScreen.Checked;

			Settings.Default.LogoText = txtLogoText.Text;
			Settings.Default.LogoOffsetX = (int)nudLogoOffsetX.Value;
			Settings.Default.LogoOffsetY = (int)nudLogoOffsetY.Value;

			Settings.Default.WatermarkLogoHeight = (int)nudWatermarkHeight.Value;
			Settings.Default.WatermarkLogoOffsetX = (int)nudWatermarkOffsetX.Value;
			Settings.Default.WatermarkLogoOffsetY = (int)nudWatermarkOffsetY.Value;
			Settings.Default.WatermarkLogoOpacity = (int)nudWatermarkOpacity.Value;
			Settings.Default.WatermarkLogoSize = (int)nudWatermarkSize.Value;
			Settings.Default.WatermarkLogoWidth = (int)nudWatermarkWidth.Value;

			Settings.Default.MaxPrintTimesValue = (int)nudMaximumPrintTimes.Value;
			Settings.Default.MaxViewTimesValue = (int)nudMaximumViewTimes.Value;
			Settings.Default.MaxReadingHours = (int)nudMaxReadingHours.Value;
			Settings.Default.MaxReadingMinutes = (int)nudMaxReadingMinutes.Value;
			Settings.Default.MaxReadingSeconds = (int)nudMaxReadingSeconds.Value;
			Settings.Default.MaxPrintTimes = chkMaximumPrintTimes.Checked;
			Settings.Default.MaxViewTimes = chkMaximumViewTimes.Checked;
			Settings.Default.MaxReading = chkMaximumReadingTime.Checked;
			Settings.Default.ExpireAfterTime = chkExpireAfter.Checked;
			Settings.Default.ExpireAfterTimeDays = (int)nudExpireAfterDays.Value;
			Settings.Default.ExpireAfterTimeHours = (int)nudExpireAfterHours.Value;
			Settings.Default.ExpireAfterTimeMinutes = (int)nudExpireAfterMinutes.Value;
			Settings.Default.ExpireAfterTimeSeconds = (int)nudExpireAfterSeconds.Value;
			Settings.Default.ViewDateFrom = dpViewFromDate.Checked;
			Settings.Default.ViewComputerNamesValue = txtViewComputerNames.Text;
			Settings.Default.ViewUserNamesValue = txtViewUsernames.Text;
			Settings.Default.ViewDomainNamesValue = txtViewDomainNames.Text;
			Settings.Default.ViewDomainNames = chkViewDomainNames.Checked;
			Settings.Default.ViewUserNames = chkViewUsernames.Checked;
			Settings.Default.ViewComputerNames = chkViewComputerNames.Checked;
			Settings.Default.AboutBoxText = txtAboutBox.Text;
			Settings.Default.WindowTitle = txtWindowTitle.Text;
			Settings.Default.MessageOnExit = txtMessageExit.Text;
			Settings.Default.MessageOnStart = txtMessageStart.Text;

			// The date value is written only when the picker is checked, so an unchecked picker
			// keeps the previously saved date. The time values below are written whether or not
			// their pickers are checked.
			if (dpViewFromDate.Checked)
			{
				Settings.Default.ViewDateFromValue = dpViewFromDate.Value;
			}
			Settings.Default.ViewDateTo = dpViewToDate.Checked;
			if (dpViewToDate.Checked)
			{
				Settings.Default.ViewDateToValue = dpViewToDate.Value;
			}

			Settings.Default.ShowSplashScreen = chkShowSplashScreen.Checked;
			Settings.Default.SplashScreenText = txtSplashScreenText.Text;
			Settings.Default.SplashScreenBackColor = btnSplashScreenBackColor.BackColor;
			Settings.Default.SplashScreenTextColor = btnSplashScreenFontColor.BackColor;

			Settings.Default.UACAdmin = chkUACAdmin.Checked;
			Settings.Default.PreventModification = chkPreventModification.Checked;
			Settings.Default.ViewMachineSignatures = chkViewMachineSignature.Checked;
			Settings.Default.ViewMachineSignaturesValue = txtViewMachineSignatures.Text;

			Settings.Default.AllowDrawing = chkAllowDrawing.Checked;
			Settings.Default.AllowExportImages = chkAllowExportImages.Checked;
			Settings.Default.AllowPrinting = chkAllowPrint.Checked;
			Settings.Default.AllowSaveImage = chkAllowSaveImage.Checked;
			Settings.Default.AllowViewDocumentProperties = chkAllowViewDocumentProperties.Checked;
			Settings.Default.AllowFullscreen = chkAllowViewFullscreen.Checked;

			Settings.Default.ViewTimeFrom = dpViewFromTime.Checked;
			Settings.Default.ViewTimeTo = dpViewToTime.Checked;

			Settings.Default.ViewTimeFromValue = dpViewFromTime.Value;
			Settings.Default.ViewTimeToValue = dpViewToTime.Value;

			Settings.Default.EXEFilename = txtEXEFilename.Text;
			Settings.Default.OutputFolderIndex = cmbOutputDir.SelectedIndex;

			Settings.Default.ImageWidth = chkWidth.Checked;
			Settings.Default.ImageHeight = chkHeight.Checked;
			Settings.Default.ImageWidthValue = (int)nudWidth.Value;
			Settings.Default.ImageHeightValue = (int)nudHeight.Value;

			Settings.Default.CheckWeek = checkForNewVersionEachWeekToolStripMenuItem.Checked;

			Settings.Default.KeepCreationDate = chkKeepCreationDate.Checked;
			Settings.Default.KeepLastModificationDate = chkKeepLastModificationDate.Checked;
			Settings.Default.ShowMessageOnSucess = showMessageOnSucessToolStripMenuItem.Checked;

			// Settings.Default.Save runs last, after the window size and location have been stored
			// by SaveSizeLocation.
			SaveSizeLocation();
			Settings.Default.Save();
		}

		#region Selection

		private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
		{

			for (int i = 0; i < dgFiles.Rows.Count; i++)
			{
				dgFiles.Rows[i].Selected = true;
			}
		}

		private void selectNoneToolStripMenuItem_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < dgFiles.Rows.Count; i++)
			{
				dgFiles.Rows[i].Selected = false;
			}
		}

		private void invertSelectionToolStripMenuItem_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < dgFiles.Rows.Count; i++)
			{
				dgFiles.Rows[i].Selected = !dgFiles.Rows[i].Selected;
			}
		}

		#endregion

		/// <summary>
		/// Builds the MSBuild project for the slideshow and returns the path of the written
		/// myProject.csproj in the same folder as projFilepath. It returns null, after showing a
		/// message, when the icon file cannot be loaded. Each image is passed through optional EXIF
		/// rotation, logo text, watermark and encryption stages. Every stage writes a new temporary
		/// file that feeds the next one, and the final file is copied beside the project and listed
		/// as an embedded resource.
		/// </summary>
		string CreateCsProj(string projFilepath, List<string> imgFilepaths)
		{
			if (txtEXEIcon.Text.Trim() != string.Empty)
			{
				try
				{ 
					// Loading the file as an Icon is only a validity check; it is disposed at once
					// and the file is copied as document.ico.
					Icon i = new Icon(txtEXEIcon.Text);
					i.Dispose();
					Module.DeleteFileInfo(Path.Combine(Module.TempFolder, "document.ico"));
					File.Copy(txtEXEIcon.Text, Path.Combine(Module.TempFolder, "document.ico"));
				}
				catch
				{
					Module.ShowMessage("Please specify a valid Icon Filename !");
					return null;
				}
			}
            // When the administrator option is on, app-admin.manifest from the application folder
            // is copied in as app.manifest. CreateEXESlideshow later embeds it with mt.exe.
            if (Settings.Default.UACAdmin)
            {
                Module.DeleteFileInfo(Path.Combine(Module.TempFolder, "app.manifest"));
                File.Copy(Path.Combine(Application.StartupPath, "app-admin.manifest"), Path.Combine(Module.TempFolder, "app.manifest"));
            }

            string currentProj = File.ReadAllText(projFilepath);
			// Insertion point just after the first "</ItemGroup>" in the template. The template
			// must contain that tag: if IndexOf returns -1, the position becomes -1 + 12 = 11 and
			// the new groups are spliced in at character 11.
			int posItemGroup = currentProj.IndexOf("</ItemGroup>") + "</ItemGroup>".Length;

			string embedImgs = "";
			for (int i = 0; i < imgFilepaths.Count; i++)
			{
				string imagefile = imgFilepaths[i];
				if (Settings.Default.RotateImageEXIF)
				{
					System.Drawing.Image img = System.Drawing.Image.FromFile(imagefile);
					img = RotateImageEXIF.RotateImageBasedOnExif(img);
					// GetTempFileName creates an empty file; appending the source extension gives
					// a new, distinct name that keeps the image format recognisable for saving.
					string newimagefile = Path.GetTempFileName() + Path.GetExtension(imagefile);
					frmOptions.SaveImageForRotateEXIF(newimagefile, img);
					img.Dispose();
					imagefile = newimagefile;
				}
				if (Settings.Default.LogoText.Trim() != string.Empty)
				{
					System.Drawing.Image img = System.Drawing.Image.FromFile(imagefile);
					img = LogoTextWriter.AddLogoText(img, Settings.Default.LogoText, Settings.Default.LogoPosition, Settings.Default.LogoOffsetX, Settings.Default.LogoOffsetY);
					string newimagefile = Path.GetTempFileName() + Path.GetExtension(imagefile);
					frmOptions.SaveImageForRotateEXIF(newimagefile, img);
					img.Dispose();
					imagefile = newimagefile;
				}
				if (Settings.Default.WatermarkLogoFilepath.Trim() != string.Empty)
				{
					System.Drawing.Image img = System.Drawing.Image.FromFile(imagefile);
					img = WatermarkHelper.AddWatermark((Bitmap)img, Settings.Default.WatermarkLogoPosition, Settings.Default.WatermarkLogoWidth, Settings.Default.WatermarkLogoHeight, Settings.Default.WatermarkLogoOpacity, Settings.Default.WatermarkLogoOffsetX, Settings.Default.WatermarkLogoOffsetY, Settings.Default.WatermarkLogoFilepath);
					string newimagefile = Path.GetTempFileName() + Path.GetExtension(imagefile);
					frmOptions.SaveImageForRotateEXIF(newimagefile, img);
					img.Dispose();
					imagefile = newimagefile;
				}
				if (Settings.Default.EncryptImages)
				{
					// Encryption works on a GUID-named copy of the image. Its bytes are read in 32
					// KB chunks into memory, encrypted in one call and written to a second
					// GUID-named file, which becomes the embedded file.
					string tempImageFile = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString() + Path.GetExtension(imagefile));
					File.Copy(imagefile, tempImageFile);
					string newimagefile = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString() + Path.GetExtension(imagefile));
					using (BinaryReader br = new BinaryReader(new FileStream(tempImageFile, FileMode.Open)))
					{
						using (MemoryStream memstrm = new MemoryStream())
						{
							while (true)
							{
								int bufferLen = 32768;
								byte[] buffer = new byte[bufferLen];
								int bytesRead = br.Read(buffer, 0, bufferLen);
								if (bytesRead <= 0) break;
								memstrm.Write(buffer, 0, bytesRead);
							}

							byte[] encBytes = EncryptHelper.EncryptBytes(memstrm.ToArray(), "IMAGE_ENCRYPTION_KEY_PLACEHOLDER");
							File.WriteAllBytes(newimagefile, encBytes);
							imagefile = newimagefile;
						}
					}
				}

				// Only the file name is kept, and overwrite is on. Two unprocessed images with the
				// same name in different folders therefore end up as one file in the project,
				// listed twice.
				File.Copy(imagefile, Path.Combine(Path.GetDirectoryName(projFilepath), Path.GetFileName(imagefile)), true);
				embedImgs += @"<ItemGroup>
<EmbeddedResource Include=""" + Path.GetFileName(imagefile) + @""" />
</ItemGroup>
";
			}

			// project.xml is always embedded; CreateEXESlideshow writes it before calling this
			// method.
			embedImgs += @"<ItemGroup>
<EmbeddedResource Include=""project.xml"" />
</ItemGroup>
";

			if (Settings.Default.BackgroundMusic != string.Empty)
			{
				string volume = Settings.Default.BackgroundMusicVolume;
				string ffmpegParams = "";
				if (volume != string.Empty)
				{
					// A value with "%" after its first character is treated as a percentage. For
					// example, "50%" gives 50 / 100 = 0.5 and "volume=0.5"; "150%" gives
					// "volume=1.5". A comma decimal such as "12,5%" is parsed as 12.5. The
					// result's comma is turned into a dot because decimal.ToString follows the
					// current culture.
					if (volume.IndexOf("%") > 0)
					{
						volume = volume.Replace("%", "");
						decimal p = decimal.Parse(volume.Replace(",", "."), new CultureInfo("en-US"));
						decimal factor = p / 100;
						ffmpegParams += "volume=" + factor.ToString().Replace(",", ".");
					}
					else
					{
						// Any other value is passed to the ffmpeg volume filter as typed, minus
						// double quotes.
						ffmpegParams += "volume=" + volume.Replace("\"", "");
					}
				}
				else
				{
					ffmpegParams += "volume=1";
				}

				// Uses the shared psFFMpeg process that CreateFFMpegProcess prepares. The music is
				// re-encoded through the volume filter into a fixed-name WAV beside the project,
				// overwriting any earlier one because of -y. Output and error streams are read
				// asynchronously, and WaitForExit blocks until the conversion ends.
				CreateFFMpegProcess();
                string backgroundMusic = Path.Combine(Path.GetDirectoryName(projFilepath), "belbenexAudioBackgroundMusic.wav");
				psFFMpeg.StartInfo.Arguments = " -y -i \"" + Settings.Default.BackgroundMusic.Replace("\"", "") + "\" -filter_complex \"[0:a]" + ffmpegParams + "[a]\" -map \"[a]\" \"" + backgroundMusic + "\"";
				psFFMpeg.Start();
				psFFMpeg.BeginErrorReadLine();
				psFFMpeg.BeginOutputReadLine();
				psFFMpeg.WaitForExit();
				psFFMpeg.Close();
				embedImgs += @"<ItemGroup>
<EmbeddedResource Include=""belbenexAudioBackgroundMusic.wav"" />
</ItemGroup>
";
			}

            // All generated ItemGroup blocks are spliced in at one point, so the template's own
            // items are left as they were.
            currentProj = currentProj.Substring(0, posItemGroup) + embedImgs + currentProj.Substring(posItemGroup);

            currentProj = currentProj.Replace("MSBuildToolsPath", "MSBuildBinPath");

            File.WriteAllText(Path.Combine(Path.GetDirectoryName(projFilepath), "myProject.csproj"), currentProj);

			return Path.Combine(Path.GetDirectoryName(projFilepath), "myProject.csproj");
		}

        /// <summary>
        /// Extracts the password-protected template project archive pk.dat from the application
        /// folder into Module.TempFolder.
        /// </summary>
        private void DecompressZIPPackage()
        {
            ZipFile zip = new ZipFile(Path.Combine(Application.StartupPath, "pk.dat"));
            zip.Password = "PACKAGE_PASSWORD_PLACEHOLDER";
            zip.ExtractAll(Module.TempFolder);
            zip.Dispose();
        }

        /// <summary>
        /// Builds pk.dat, the archive that DecompressZIPPackage reads. It holds the top-level files
        /// of a fixed project folder at the archive root, plus its Properties and Resources folders
        /// under their own names, all with the same password.
        /// </summary>
        private void CompressZIPPackage()
        {
            if (File.Exists("c:\\1\\pk.dat"))
            {
                File.Delete("c:\\1\\pk.dat");
            }
            ZipFile zip = new ZipFile("c:\\1\\pk.dat");
            zip.Password = "PACKAGE_PASSWORD_PLACEHOLDER";
            string FolderToCompress = "c:\\code\\PDF Tools\\PDFToEXEConverter\\EXESlideshow\\";
            string[] files = Directory.GetFiles(FolderToCompress);
            for (int i = 0; i < files.Length; i++)
            {
                zip.AddFile(files[i], ".");
            }
            zip.AddDirectory("C:\\code\\PDF Tools\\PDFToEXEConverter\\EXESlideshow\\Properties", "Properties");
            zip.AddDirectory("C:\\code\\PDF Tools\\PDFToEXEConverter\\EXESlideshow\\Resources", "Resources");

            zip.Save();
        }

		/// <summary>
		/// Builds one slideshow executable at exefilename from the given images. The steps must run
		/// in this order: extract the template, write project.xml, generate the project, compile
		/// it, embed any manifest, write the CRC, then publish the output. Exceptions are not
		/// caught here, because the finally block is empty, so the caller sees any failure.
		/// FirstOutputDocument is set only by the first successful build.
		/// </summary>
		void CreateEXESlideshow(string exefilename, List<string> imgFilepaths)
		{
			try
			{
				Module.TempFolderGUID = "";
                DecompressZIPPackage();

                string projFilepath = Path.Combine(Module.TempFolder, "EXESlideshow.csproj");
				string xmlFilepath = Path.Combine(Path.GetDirectoryName(projFilepath), "project.xml");
                
				WriteProjectFile(xmlFilepath);

				string csProjFilepath = CreateCsProj(projFilepath, imgFilepaths);
				// A null result means the icon check failed: the user has been told, and the document
				// is listed as failed.
				if (csProjFilepath == null) throw new InvalidDataException(txtEXEIcon.Text);

				// MSBuild is looked for under the Windows folder's Microsoft.NET\Framework
				// directory. The v2.0.50727 copy is preferred; otherwise the first v3 to v9
				// directory containing MSBuild.exe is used. If none is found, the last path tried
				// is started anyway and Process.Start throws.
				Process p = new Process();

				string v2FrameworkPath = Environment.GetFolderPath(Environment.SpecialFolder.System);
				v2FrameworkPath = Path.GetDirectoryName(v2FrameworkPath) + "\\Microsoft.NET\\Framework\\";
                
                string msbuildexefilename = v2FrameworkPath + "v2.0.50727\\MSBuild.exe";

                if (!File.Exists(msbuildexefilename))
                {
					string[] dirs = Directory.GetDirectories(v2FrameworkPath);
					for (int i = 0; i < dirs.Length; i++)
					{
						if (Path.GetFileName(dirs[i]).ToLower().StartsWith("v") && Path.GetFileName(dirs[i]).IndexOf(".") >= 0)
						{
							if (Path.GetFileName(dirs[i]).ToLower().StartsWith("v3")
							|| Path.GetFileName(dirs[i]).ToLower().StartsWith("v4")
							|| Path.GetFileName(dirs[i]).ToLower().StartsWith("v5")
							|| Path.GetFileName(dirs[i]).ToLower().StartsWith("v6")
							|| Path.GetFileName(dirs[i]).ToLower().StartsWith("v7")
							|| Path.GetFileName(dirs[i]).ToLower().StartsWith("v8")
							|| Path.GetFileName(dirs[i]).ToLower().StartsWith("v9"))
							{
								msbuildexefilename = Path.Combine(dirs[i], "MSBuild.exe");
                                if (File.Exists(msbuildexefilename))
                                {
                                    break;
                                }
                            }
						}
					}
				}

				p.StartInfo = new ProcessStartInfo(msbuildexefilename);                
				p.StartInfo.Arguments = "\"" + csProjFilepath + "\"";
                p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                p.Start();
				// Waits for the compiler while pumping window messages, so the form keeps
				// repainting during the build.
				while (!p.HasExited)
				{
					Application.DoEvents();
				}

				string output_file = "";
				string outputdir = Path.GetDirectoryName(exefilename);
				string convert_output_file = Path.GetFileName(exefilename);
				string exe_name = convert_output_file;
				// MSBuild's default Debug configuration places the built executable at this path
				// inside the temporary project folder.
				string srcexefile = Module.TempFolder + @"\bin\debug\EXESlideshow.exe";

                if (Settings.Default.UACAdmin)
                {
                    Process mt = new Process();
                    mt.StartInfo.FileName = Path.Combine(Application.StartupPath, "mt.exe");
                    mt.StartInfo.Arguments = "-manifest \"" + Path.Combine(Module.TempFolder, "app.manifest") + "\" -outputresource:\"" + srcexefile + "\"";
                    mt.StartInfo.CreateNoWindow = true;
                    mt.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    mt.Start();
                    while (!mt.HasExited)
                    {
                        Application.DoEvents();
                    }
                }

                // The CRC is written after mt.exe has embedded any manifest, so it is computed
                // from the file's final content.
                CRCChecker.WriteCRC(srcexefile);

				// Names are derived from the requested file name. For example, "report.exe" gives
				// "report.zip" holding "report.exe"; "report" gives the same pair; "report.zip"
				// keeps its name and holds "report.exe". The executable is first copied under its
				// final name into the temporary folder, so that name is the one stored at the
				// archive root.
				if (chkZIPSlideshow.Checked)
				{
					string zip_name = convert_output_file;
					if (zip_name.ToLower().EndsWith(".exe"))
					{
						zip_name = zip_name.Substring(0, zip_name.Length - ".zip".Length) + ".zip";
					}
					if (!zip_name.ToLower().EndsWith(".zip"))
					{
						zip_name += ".zip";
					}
					if (!convert_output_file.ToLower().EndsWith(".exe"))
					{
						if (convert_output_file.ToLower().EndsWith(".zip"))
						{
							exe_name = convert_output_file.Substring(0, convert_output_file.Length - ".zip".Length) + ".exe";

						}
						else
						{
							exe_name += ".exe";
						}
					}
					string tmpExePath = Path.Combine(Module.TempFolder, exe_name);

					if (File.Exists(tmpExePath))
					{
						Module.DeleteFileInfo(tmpExePath);
					}

					File.Copy(srcexefile, tmpExePath, true);

					output_file = Path.Combine(outputdir, zip_name);

					if (File.Exists(output_file))
					{
						Module.DeleteFileInfo(output_file);
					}

					ZipFile zip = new ZipFile(output_file);
					zip.AddFile(tmpExePath, ".");
					zip.Save();
				}
				else
				{
					// Without zipping, a missing ".exe" is added, or replaces a trailing ".zip".
					// For example, "report.zip" becomes "report.exe" in the chosen folder.
					if (!convert_output_file.ToLower().EndsWith(".exe"))
					{
						if (convert_output_file.ToLower().EndsWith(".zip"))
						{
							exe_name = convert_output_file.Substring(0, convert_output_file.Length - ".zip".Length) + ".exe";

						}
						else
						{
							exe_name = convert_output_file + ".exe";
						}
					}
					output_file = Path.Combine(outputdir, exe_name);

					if (File.Exists(output_file))
					{
						Module.DeleteFileInfo(output_file);
					}

					File.Copy(srcexefile, output_file, true);
				}

				try
				{
					// Temporary files are removed only after the output is in place. Failures are
					// ignored because the build has already succeeded.
					DeleteDirectory(Module.TempFolder);
				}
				catch
				{ }

				if (FirstOutputDocument == string.Empty)
				{
					FirstOutputDocument = output_file;
				}
			}
			finally
			{ }			
		}

        /// <summary>
        /// Recursively removes a folder tree, subfolders first, then files, then the folder itself.
        /// Every deletion has its own empty catch, so it removes whatever it can and never throws.
        /// A folder that still holds a locked item is left behind, because the final non-recursive
        /// Delete fails on a non-empty folder.
        /// </summary>
        private void DeleteDirectory(string dir)
        {
            if (!Directory.Exists(dir)) return;
            string[] folders = Directory.GetDirectories(dir);
            string[] files = Directory.GetFiles(dir);
            for (int i = 0; i < folders.Length; i++)
            {
                try
                {
                    DeleteDirectory(folders[i]);
                }
                catch
                { }
            }
            try
            {
                for (int i = 0; i < files.Length; i++)
                {
                    try
                    {
                        Module.DeleteFileInfo(files[i]);
                    }
                    catch
                    { }
                }
            }
            catch
            { }

            try
            {
                DirectoryInfo di = new DirectoryInfo(dir);
                di.Attributes = FileAttributes.Normal;
                di.Delete();
            }
            catch
            { }
        }
	}
}
