/*
 * Drives frmMain in process. Each test builds PDFs and options through TestEnv, clicks the convert
 * button, and inspects the projects left in folders recorded in Module.GeneratedTemporaryFiles,
 * reading project.xml, myProject.csproj and the stored page images. Several tests expect the
 * per-document error line yet still find a prepared project, so their checks rest on those
 * projects rather than on a finished EXE. A few tests build projects with xbuild and call the
 * slideshow's CheckRestrictions by reflection. The rest test EncryptHelper, the ffmpeg volume
 * filter, and logo and watermark placement directly.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using PDFToEXEConverter.Properties;
using Xunit;

namespace PDFToEXEConverter.Tests
{
    public class ConversionTests : IDisposable
    {
        private frmMain frm;
        /// <summary>
        /// xUnit makes a new instance per test, so each test gets its own folder; Dispose deletes
        /// it with everything inside.
        /// </summary>
        private string dir = TestEnv.NewFolder();

        public ConversionTests()
        {
            // Settings.Default is shared across tests, so a value such as ImageFormat set by an
            // earlier test would otherwise carry over.
            Settings.Default.Reset();
        }

        public void Dispose()
        {
            // Tests that never open the main form leave frm null, and a form its run already
            // closed is disposed, so both cases skip Dispose.
            if (frm != null && !frm.IsDisposed)
            {
                frm.Dispose();
            }
            Directory.Delete(dir, true);
        }

        private static string MakeWav(string path)
        {
            // One second of mono 16-bit PCM at 8000 Hz: 8000 samples of 2 bytes give 16000 data
            // bytes after a 44-byte header.
            int samples = 8000;
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                w.Write(Encoding.ASCII.GetBytes("RIFF"));
                // RIFF size counts the bytes after this field: 36 for the rest of the header plus
                // 16000 for the samples, giving 16036.
                w.Write(36 + samples * 2);
                w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                w.Write(16);
                w.Write((short)1);
                w.Write((short)1);
                w.Write(8000);
                // Byte rate is 8000 samples × 2 bytes × 1 channel, followed by block align 2 and
                // 16 bits per sample.
                w.Write(16000);
                w.Write((short)2);
                w.Write((short)16);
                w.Write(Encoding.ASCII.GetBytes("data"));
                w.Write(samples * 2);
                for (int i = 0; i < samples; i++)
                {
                    // A sine at i/4 radians per sample, about 318 Hz at this rate, with a peak of
                    // 8000, well inside the short range.
                    w.Write((short)(Math.Sin(i / 4.0) * 8000));
                }
            }
            return path;
        }

        // The prepared projects of the last run, in document order.
        private static List<string> PreparedProjects(int since)
        {
            List<string> folders = new List<string>();
            // Only entries added after index since are scanned, so folders from earlier
            // conversions are skipped.
            for (int i = since; i < Module.GeneratedTemporaryFiles.Count; i++)
            {
                string folder = Module.GeneratedTemporaryFiles[i];
                // A folder can be recorded more than once, so duplicates are dropped, and only
                // folders holding a myProject.csproj count as projects.
                if (File.Exists(Path.Combine(folder, "myProject.csproj")) && !folders.Contains(folder))
                {
                    folders.Add(folder);
                }
            }
            return folders;
        }

        private static XmlElement Misc(string folder)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(folder, "project.xml"));
            return (XmlElement)doc.SelectSingleNode("/Project/Misc");
        }

        private static string DocProperty(string folder, string name)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(folder, "project.xml"));
            // The name goes into the XPath between apostrophes; a property that is not there makes
            // the cast give null and the test fails with NullReferenceException.
            return ((XmlElement)doc.SelectSingleNode("//DocProperty[@name='" + name + "']")).GetAttribute("value");
        }

        private string Convert(out string errors)
        {
            StringWriter err = new StringWriter();
            TextWriter old = Console.Error;
            // Error lines written during the click are caught in err instead of the real stderr.
            Console.SetError(err);
            try
            {
                // Returns the text that TestEnv.Console collects while the click runs.
                return TestEnv.Console(() => frm.tsbConvertToEXE.PerformClick());
            }
            finally
            {
                // The finally block restores stderr and hands out the captured lines even when the
                // click throws.
                Console.SetError(old);
                errors = err.ToString();
            }
        }

        [Fact]
        public void ConvertingAnEmptyListAsksForADocument()
        {
            frm = TestEnv.StartMain();
            string errors;

            string output = Convert(out errors);

            Assert.Contains("Please add a Document first !", output);
            Assert.DoesNotContain("Operation completed", output);
        }

        [Fact]
        public void TwoDocumentsArePreparedWithEveryOption()
        {
            string a = TestEnv.MakePdf(Path.Combine(dir, "a.pdf"), 2, "Doc A");
            string b = TestEnv.MakePdf(Path.Combine(dir, "b.pdf"), 2, "Doc B");
            string mark = Path.Combine(dir, "mark.png");
            using (Bitmap bmp = new Bitmap(40, 20))
            {
                bmp.Save(mark, ImageFormat.Png);
            }
            // The format is set before StartMain so the form opens with JPG.
            Settings.Default.ImageFormat = "JPG";
            frm = TestEnv.StartMain(a, b);
            frm.cmbOutputDir.SelectedIndex = 0;
            frm.txtLogoText.Text = "LOGO";
            frm.txtWatermarkImage.Text = mark;
            frm.chkEncryptImages.Checked = true;
            frm.chkAskForPassword.Checked = true;
            frm.txtAskForPassword.Text = "pw";
            frm.cmbBackgroundMusic.Text = MakeWav(Path.Combine(dir, "music.wav"));
            // "150%" must reach ffmpeg as volume=1.5, as checked after the run.
            frm.cmbVolume.Text = "150%";
            frm.chkWidth.Checked = true;
            frm.nudWidth.Value = 300;
            frm.chkMaximumViewTimes.Checked = true;
            frm.nudMaximumViewTimes.Value = 3;
            frm.chkExpireAfter.Checked = true;
            // 2 days, 0 hours, 1 minute and 0 seconds are expected back as "2|||60" below: the
            // days, then the rest as 60 seconds.
            frm.nudExpireAfterDays.Value = 2;
            frm.nudExpireAfterHours.Value = 0;
            frm.nudExpireAfterMinutes.Value = 1;
            frm.nudExpireAfterSeconds.Value = 0;
            frm.txtWindowTitle.Text = "Say \"hi\" <b> & 'bye'";
            frm.btnSplashScreenFontColor.BackColor = Color.FromArgb(5, 128, 255);
            List<string> numbers = new List<string>();
            // Collects the file counter at every progress report; two documents must show both "1
            // / 2" and "2 / 2".
            frm.bwConvertToEXE.ProgressChanged += delegate { numbers.Add(frmProgress.Instance.lblFileNumber.Text); };
            int since = Module.GeneratedTemporaryFiles.Count;
            string errors;

            Convert(out errors);

            Assert.Contains("1 / 2", numbers);
            Assert.Contains("2 / 2", numbers);
            // Each document still gets its error line, although both projects are prepared below.
            Assert.Contains("Error could not Convert to EXE Document : " + a, errors);
            Assert.Contains("Error could not Convert to EXE Document : " + b, errors);
            List<string> projects = PreparedProjects(since);
            Assert.Equal(2, projects.Count);
            Assert.Equal("Doc A", DocProperty(projects[0], "Title"));
            Assert.Equal("Test Author", DocProperty(projects[0], "Author"));
            Assert.Equal("Doc B", DocProperty(projects[1], "Title"));

            XmlElement misc = Misc(projects[0]);
            string guid = misc.GetAttribute("GUID");
            // The view limit is stored encrypted as the project GUID and the count joined by
            // "|||", under its own key.
            Assert.Equal(guid + "|||3", EncryptHelper.DecryptString(misc.GetAttribute("MaxViewTimes"), "LIMITS_KEY_PLACEHOLDER"));
            Assert.Equal(guid + "|||2|||60", EncryptHelper.DecryptString(misc.GetAttribute("ExpireAfter"), "LIMITS_KEY_PLACEHOLDER"));
            Assert.Equal("pw", EncryptHelper.DecryptString(misc.GetAttribute("AskForPasswordValue"), "RESTRICTIONS_KEY_PLACEHOLDER"));
            Assert.Equal("Say \"hi\" <b> & 'bye'", misc.GetAttribute("WindowTitle"));
            // Each color channel is written as three digits joined by dashes: (5, 128, 255) gives
            // "005-128-255".
            Assert.Equal("005-128-255", misc.GetAttribute("SplashScreenTextColor"));
            Assert.Equal("True", misc.GetAttribute("EncryptImages"));
            // No print limit was set; GetAttribute returns "" both for an empty attribute and a
            // missing one.
            Assert.Equal("", misc.GetAttribute("MaxPrintTimes"));

            string csproj = File.ReadAllText(Path.Combine(projects[0], "myProject.csproj"));
            Assert.Contains("<EmbeddedResource Include=\"project.xml\" />", csproj);
            Assert.Contains("<EmbeddedResource Include=\"belbenexAudioBackgroundMusic.wav\" />", csproj);
            // More than the 44-byte WAV header means sample data was written, not only a header.
            Assert.True(new FileInfo(Path.Combine(projects[0], "belbenexAudioBackgroundMusic.wav")).Length > 44);
            Assert.Contains("volume=1.5", frm.psFFMpeg.StartInfo.Arguments);
            int pages = 0;
            foreach (string line in csproj.Split('\n'))
            {
                if (line.Contains("EmbeddedResource") && line.Contains(".jpg"))
                {
                    // The Include path is the text between the first pair of double quotes, so
                    // splitting on '"' puts it at index 1.
                    string page = line.Split('"')[1];
                    byte[] stored = File.ReadAllBytes(Path.Combine(projects[0], page));
                    // Page images are stored encrypted; once decrypted they must be JPEG and 300
                    // pixels wide, from chkWidth and nudWidth.
                    using (Image img = Image.FromStream(new MemoryStream(EncryptHelper.DecryptBytes(stored, "IMAGE_ENCRYPTION_KEY_PLACEHOLDER"))))
                    {
                        Assert.Equal(ImageFormat.Jpeg, img.RawFormat);
                        Assert.Equal(300, img.Width);
                    }
                    pages++;
                }
            }
            // Doc A has two pages, so exactly two page images are listed.
            Assert.Equal(2, pages);
        }

        [Fact]
        public void PagesWithRotationLogoAndWatermarkLeaveNoImagesInMemory()
        {
            string mark = Path.Combine(dir, "mark.png");
            using (Bitmap bmp = new Bitmap(40, 20))
            {
                bmp.Save(mark, ImageFormat.Png);
            }
            frm = TestEnv.StartMain(TestEnv.MakePdf(Path.Combine(dir, "a.pdf"), 30, "A"));
            frm.chkRotateEXIF.Checked = true;
            frm.txtLogoText.Text = "LOGO";
            frm.txtWatermarkImage.Text = mark;
            Process self = Process.GetCurrentProcess();
            long before = self.WorkingSet64;
            string errors;

            Convert(out errors);

            self.Refresh();
            // Working-set growth over 30 pages must stay under 150 MiB (157286400 bytes); the
            // lower bound long.MinValue lets a shrink pass.
            Assert.InRange(self.WorkingSet64 - before, long.MinValue, 150L << 20);
        }

        [Fact]
        public void AnIconThatIsNoIconFailsTheDocument()
        {
            string a = TestEnv.MakePdf(Path.Combine(dir, "a.pdf"), 1, "A");
            frm = TestEnv.StartMain(a);
            frm.txtEXEIcon.Text = Path.Combine(dir, "icon.png");
            // A PNG under the icon name must fail the icon check, which shows in the output, and
            // the document lands in the error list.
            new Bitmap(16, 16).Save(frm.txtEXEIcon.Text, ImageFormat.Png);
            string errors;

            Assert.Contains("Please specify a valid Icon Filename !", Convert(out errors));
            Assert.Contains("Error could not Convert to EXE Document : " + a, errors);
        }

        [Fact]
        public void ProtectedDocumentConvertsWithItsPasswordAndAWrongOneIsListed()
        {
            string plain = TestEnv.MakePdf(Path.Combine(dir, "plain.pdf"), 1, "Plain");
            string locked = Path.Combine(dir, "locked.pdf");
            string wrong = Path.Combine(dir, "wrong.pdf");
            // qpdf encrypts a copy with user password "user", owner password "owner" and 256-bit
            // AES; WaitForExit makes sure the file exists before it is copied.
            Process.Start("qpdf", "--encrypt user owner 256 -- \"" + TestEnv.MakePdf(Path.Combine(dir, "src.pdf"), 1, "Locked") + "\" \"" + locked + "\"").WaitForExit();
            File.Copy(locked, wrong);
            frm = TestEnv.StartMain(wrong, locked, plain);
            // The test assumes dt rows follow the order given to StartMain: wrong.pdf gets a bad
            // password and locked.pdf its user password.
            frm.dt.Rows[0]["password"] = "bad";
            frm.dt.Rows[1]["password"] = "user";
            int since = Module.GeneratedTemporaryFiles.Count;
            string errors;

            Convert(out errors);

            Assert.Contains(wrong, errors);
            List<string> projects = PreparedProjects(since);
            // wrong.pdf fails, so only locked.pdf and then plain.pdf give projects, in that order.
            Assert.Equal(2, projects.Count);
            Assert.Equal("Locked", DocProperty(projects[0], "Title"));
            Assert.Equal("Plain", DocProperty(projects[1], "Title"));
        }

        [Fact]
        public void StopWhilePausedEndsTheBatchAtOnce()
        {
            string a = TestEnv.MakePdf(Path.Combine(dir, "a.pdf"), 1, "A");
            frm = TestEnv.StartMain(a, a, a);
            // Resumes after a while, so that a Stop that waits for Resume fails instead of hanging.
            System.Windows.Forms.Timer resume = new System.Windows.Forms.Timer();
            resume.Interval = 3000;
            resume.Tick += delegate { resume.Stop(); frm.OperationPaused = false; };
            bool stopped = false;
            frm.bwConvertToEXE.ProgressChanged += delegate(object sender, System.ComponentModel.ProgressChangedEventArgs e)
            {
                // PerformClick raises Click only when the button can be selected, which needs the
                // progress form visible.
                frmProgress.Instance.Show();
                // On the first report of -1 the test pauses, and on the first report of -2 it
                // clicks Stop; stopped keeps each from firing twice.
                if (e.ProgressPercentage == -1 && !stopped)
                {
                    frmProgress.Instance.btnPause.PerformClick();
                }
                else if (e.ProgressPercentage == -2 && !stopped)
                {
                    stopped = true;
                    System.Threading.Thread.Sleep(300);
                    frmProgress.Instance.btnStop.PerformClick();
                    resume.Start();
                }
            };
            int since = Module.GeneratedTemporaryFiles.Count;
            string errors;

            Assert.Contains("Operation Stopped !", Convert(out errors));
            // Only the first of the three copies gets a project: Stop while paused must end the
            // run without waiting for Resume.
            Assert.Single(PreparedProjects(since));
        }

        /// <summary>
        /// Volume text maps to the ffmpeg factor: "150%" gives 1.5, "0.5" stays 0.5 and an empty
        /// string gives 1.
        /// </summary>
        [Theory]
        [InlineData("150%", "volume=1.5")]
        [InlineData("0.5", "volume=0.5")]
        [InlineData("", "volume=1")]
        public void MusicVolumeGoesToTheFfmpegFilter(string volume, string filter)
        {
            TestEnv.ShipFiles();
            frm = TestEnv.StartMain();
            string proj = Path.Combine(dir, "EXESlideshow.csproj");
            File.WriteAllText(proj, "<Project><ItemGroup></ItemGroup></Project>");
            Settings.Default.BackgroundMusic = MakeWav(Path.Combine(dir, "music.wav"));
            Settings.Default.BackgroundMusicVolume = volume;

            // CreateCsProj is private, so it is called by reflection with the project path and an
            // empty list; a rename would make GetMethod return null and the test throw.
            typeof(frmMain).GetMethod("CreateCsProj", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frm, new object[] { proj, new List<string>() });

            Assert.Contains("[0:a]" + filter + "[a]", frm.psFFMpeg.StartInfo.Arguments);
            Assert.True(File.Exists(Path.Combine(dir, "belbenexAudioBackgroundMusic.wav")));
        }

        // Builds a prepared project with xbuild and loads the slideshow it gives, without a window.
        private static Assembly BuildSlideshow(string project)
        {
            ProcessStartInfo psi = new ProcessStartInfo("xbuild", "myProject.csproj");
            psi.WorkingDirectory = project;
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            Process p = Process.Start(psi);
            // Standard output is read to its end before WaitForExit, so a full pipe cannot block
            // xbuild while the test waits.
            string log = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            string exe = Path.Combine(project, "bin", "Debug", "EXESlideshow.exe");
            // When the exe is missing, the build log becomes the assertion message.
            Assert.True(File.Exists(exe), log);
            // Loading from bytes leaves the built exe file unlocked.
            return Assembly.Load(File.ReadAllBytes(exe));
        }

        private static string CheckRestrictions(Assembly slideshow, XmlElement misc)
        {
            // CheckRestrictions is static and takes the Misc element; it returns null when viewing
            // is allowed, otherwise the refusal message.
            return (string)slideshow.GetType("EXESlideshow.frmSlideshow").GetMethod("CheckRestrictions").Invoke(null, new object[] { misc });
        }

        [Fact]
        public void BuiltSlideshowsKeepMaxViewTimesAndViewToDate()
        {
            string a = TestEnv.MakePdf(Path.Combine(dir, "a.pdf"), 1, "A");
            frm = TestEnv.StartMain(a);
            frm.chkMaximumViewTimes.Checked = true;
            frm.nudMaximumViewTimes.Value = 1;
            int since = Module.GeneratedTemporaryFiles.Count;
            string errors;
            Convert(out errors);
            frm.chkMaximumViewTimes.Checked = false;
            frm.dpViewToDate.Checked = true;
            frm.dpViewToDate.Value = DateTime.Today.AddDays(-1);
            // The second run drops the view limit and sets the allowed date to yesterday, so
            // projects[1] comes from this run and projects[0] from the first.
            Convert(out errors);
            List<string> projects = PreparedProjects(since);

            Assembly counted = BuildSlideshow(projects[0]);
            // With a limit of one view, the first check on the built assembly passes and the
            // second, on the same assembly, reports expiry.
            Assert.Null(CheckRestrictions(counted, Misc(projects[0])));
            Assert.Equal("This Slideshow has expired !", CheckRestrictions(counted, Misc(projects[0])));
            Assert.Equal("This Slideshow can not be viewed at this Date or Time !", CheckRestrictions(BuildSlideshow(projects[1]), Misc(projects[1])));
        }

        [Fact]
        public void SlideshowOpensOnlyOnAListedMachineSignature()
        {
            frm = TestEnv.StartMain(TestEnv.MakePdf(Path.Combine(dir, "a.pdf"), 1, "A"));
            frm.chkViewMachineSignature.Checked = true;
            frm.txtViewMachineSignatures.Text = "0000-0000-0000-0000";
            int since = Module.GeneratedTemporaryFiles.Count;
            string errors;
            Convert(out errors);
            string project = PreparedProjects(since)[0];
            Assembly slideshow = BuildSlideshow(project);
            XmlElement misc = Misc(project);

            Assert.Equal("This Slideshow can not be viewed by this User or on this Computer !", CheckRestrictions(slideshow, misc));
            string signature = (string)slideshow.GetType("PDFToEXEConverter.MachineSignature").GetMethod("Get").Invoke(null, null);
            // Signatures are separated by ";" and a line break; once the machine's own signature
            // is listed, the check passes.
            misc.SetAttribute("ViewMachineSignatures", "0000-0000-0000-0000;\r\n" + signature);
            Assert.Null(CheckRestrictions(slideshow, misc));
        }

        [Fact]
        public void EncryptHelperRoundTripsStringsAndBytes()
        {
            // The non-ASCII letter and the "|||" separator must survive the round trip.
            string enc = EncryptHelper.EncryptString("tëxt|||1", "key");
            Assert.NotEqual("tëxt|||1", enc);
            Assert.Equal("tëxt|||1", EncryptHelper.DecryptString(enc, "key"));
            byte[] data = new byte[] { 0, 1, 2, 250, 255 };
            Assert.Equal(data, EncryptHelper.DecryptBytes(EncryptHelper.EncryptBytes(data, "key"), "key"));
            // Decrypting with a different key must throw, not return other text.
            Assert.ThrowsAny<Exception>(() => EncryptHelper.DecryptString(enc, "other"));
        }

        private static Bitmap White()
        {
            Bitmap bmp = new Bitmap(300, 300);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
            }
            return bmp;
        }

        [Fact]
        public void LogoAndWatermarkGoToTheirNinePositions()
        {
            string mark = Path.Combine(dir, "mark.png");
            using (Bitmap red = new Bitmap(30, 30))
            {
                using (Graphics g = Graphics.FromImage(red))
                {
                    g.Clear(Color.Red);
                }
                red.Save(mark, ImageFormat.Png);
            }
            Settings.Default.LogoFont = new Font(FontFamily.GenericSansSerif, 20);
            Settings.Default.LogoFontColor = Color.Black;

            for (int position = 0; position < 9; position++)
            {
                // Position p maps to column p % 3 and row p / 3 of a 3×3 grid, for example 5 gives
                // (2, 1), the right column of the middle row, and both logo and watermark must
                // land in that cell.
                Point expected = new Point(position % 3, position / 3);
                Assert.Equal(expected, TestEnv.DrawnThird((Bitmap)LogoTextWriter.AddLogoText(White(), "LOGO", position, 0, 0)));
                Assert.Equal(expected, TestEnv.DrawnThird(WatermarkHelper.AddWatermark(White(), position, 30, 30, 100, 0, 0, mark)));
            }
        }
    }
}
