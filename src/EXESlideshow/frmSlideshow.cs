/*
 * Runs a slideshow whose pages, background sound and settings are all embedded in the program
 * itself. Main reads the Misc element of the embedded project.xml, asks for a password when one is
 * set, and lets CheckRestrictions refuse the start or count it. It then shows the form and, once
 * the form closes, adds the session's seconds to the saved reading time. CheckRestrictions must
 * run before the form is built, because it leaves the remaining reading time in a static field
 * that the constructor turns into a closing timer. Per-project state lives in a small text file
 * under the user's application data folder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Media;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using PDFToEXEConverter;

namespace EXESlideshow
{
    // The plain viewer of the slideshows: built from the pages and the project.xml that the
    // converter embeds (C# 2). It keeps the protection and view restrictions in force. It does
    // not read the transitions (only "None - Use Arrows to Move" stops the timer), EffectDuration,
    // ImageAlign, the splash screen, AboutBoxText, ProhibitCopyScreen, the Allow* features or
    // MaxPrintTimes: it prints nothing, so there are no prints to count.
    public class frmSlideshow : Form
    {
        // Index of "None - Use Arrows to Move", the last entry of the converter's transition list.
        private const int NoneArrowsImageTransition = 27;

        private PictureBox picSlide = new PictureBox();
        private Timer timSlide = new Timer();
        /// <summary>
        /// Each page is kept as its raw, already decrypted bytes and decoded only when shown, so
        /// only one Image is alive at a time.
        /// </summary>
        private List<byte[]> pages = new List<byte[]>();
        private SoundPlayer player;
        /// <summary>
        /// Starts at -1 so that the first ShowPage(0) is not skipped as the page already on screen.
        /// </summary>
        private int current = -1;
        private bool loopSlideshow;
        /// <summary>
        /// Closes the window once the remaining reading time runs out.
        /// </summary>
        private Timer timReading = new Timer();

        // Reading time left in seconds when MaxViewTime is set, else -1.
        private static double remainingSeconds = -1;

        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            XmlDocument doc = new XmlDocument();
            doc.Load(Assembly.GetExecutingAssembly().GetManifestResourceStream("EXESlideshow.project.xml"));
            XmlElement misc = (XmlElement)doc.SelectSingleNode("/Project/Misc");

            if (misc.GetAttribute("AskForPassword") == "True")
            {
                // An empty stored value is an empty password.
                string password = misc.GetAttribute("AskForPasswordValue");
                if (password != "")
                {
                    password = EncryptHelper.DecryptString(password, "RESTRICTIONS_KEY_PLACEHOLDER");
                }
                // A closed dialog returns null, which never equals the stored string, so it is
                // refused like a wrong entry.
                if (AskPassword() != password)
                {
                    MessageBox.Show("Wrong Password !");
                    return;
                }
            }
            // Runs only after the password check, so a wrong password never counts a start.
            string refusal = CheckRestrictions(misc);
            if (refusal != null)
            {
                MessageBox.Show(refusal);
                return;
            }
            if (misc.GetAttribute("MessageOnStart") != "")
            {
                MessageBox.Show(misc.GetAttribute("MessageOnStart"));
            }
            // UTC keeps the session length free of daylight-saving clock changes.
            DateTime opened = DateTime.UtcNow;
            Application.Run(new frmSlideshow(misc));
            // The state is read again after the window closes, so it already holds the start that
            // CheckRestrictions counted. For "2|...|30.5" and a 60 s session, the file becomes
            // "2|...|90.5".
            string[] state = ReadState(misc.GetAttribute("GUID"));
            // Invariant culture on both sides keeps the decimal point a dot, so the value parses
            // the same under any locale.
            state[2] = (double.Parse(state[2], CultureInfo.InvariantCulture) + (DateTime.UtcNow - opened).TotalSeconds).ToString(CultureInfo.InvariantCulture);
            WriteState(misc.GetAttribute("GUID"), state);
            if (misc.GetAttribute("MessageOnExit") != "")
            {
                MessageBox.Show(misc.GetAttribute("MessageOnExit"));
            }
        }

        /// <summary>
        /// Returns the refusal to show, or null when the slideshow may open; a start that opens
        /// is counted. Starts, the first start and the seconds read are kept per project GUID.
        /// </summary>
        public static string CheckRestrictions(XmlElement misc)
        {
            string guid = misc.GetAttribute("GUID");
            string[] state = ReadState(guid);
            // UTC file time counts 100 ns units, the same unit as the stored first start, TimeSpan
            // ticks and the date limits.
            long now = DateTime.UtcNow.ToFileTimeUtc();
            string[] views;
            string[] reading;
            string[] expire;
            // A payload that fails to decrypt or split, or a limit made for another GUID, lands in
            // the catch.
            try
            {
                views = Limit(misc, "MaxViewTimes");
                reading = Limit(misc, "MaxViewTime");
                expire = Limit(misc, "ExpireAfter");
            }
            catch
            {
                return "This Slideshow is not valid !";
            }
            // Stays -1 when no reading limit is set, and the constructor then starts no reading
            // timer.
            remainingSeconds = -1;
            if (reading != null)
            {
                // Allowed seconds less the seconds already read: 3600 allowed and 3500.5 read
                // leave 99.5.
                remainingSeconds = double.Parse(reading[1]) - double.Parse(state[2], CultureInfo.InvariantCulture);
            }
            // With MaxViewTimes at 3, stored counts 0, 1 and 2 open, and a count of 3 refuses the
            // fourth start. ExpireAfter adds days times 86400, plus seconds, to the first start;
            // one day is 864,000,000,000 file-time units.
            if ((views != null && int.Parse(state[0]) >= int.Parse(views[1])) || (reading != null && remainingSeconds <= 0)
                || (expire != null && now > long.Parse(state[1]) + (long.Parse(expire[1]) * 86400 + long.Parse(expire[2])) * TimeSpan.TicksPerSecond))
            {
                return "This Slideshow has expired !";
            }

            string from = misc.GetAttribute("ViewDateFrom");
            string to = misc.GetAttribute("ViewDateTo");
            // This is local time of day, whereas the date bounds are compared as UTC file times.
            TimeSpan time = DateTime.Now.TimeOfDay;
            string timeFrom = misc.GetAttribute("ViewTimeFrom");
            string timeTo = misc.GetAttribute("ViewTimeTo");
            // The date bounds are plain file-time numbers; the time bounds keep only their time of
            // day.
            if ((from != "" && now < long.Parse(from)) || (to != "" && now > long.Parse(to))
                || (timeFrom != "" && time < DateTime.FromFileTime(long.Parse(timeFrom)).TimeOfDay)
                || (timeTo != "" && time > DateTime.FromFileTime(long.Parse(timeTo)).TimeOfDay))
            {
                return "This Slideshow can not be viewed at this Date or Time !";
            }

            // The user, domain and computer lists are decrypted first; the machine signature list
            // is read as plain text.
            if (!IsListed(misc, "ViewUserNames", Environment.UserName, true) || !IsListed(misc, "ViewDomainNames", Environment.UserDomainName, true)
                || !IsListed(misc, "ViewComputerNames", Environment.MachineName, true) || !IsListed(misc, "ViewMachineSignatures", MachineSignature.Get(), false))
            {
                return "This Slideshow can not be viewed by this User or on this Computer !";
            }

            // The start is counted only here, after every check has passed.
            state[0] = (int.Parse(state[0]) + 1).ToString();
            WriteState(guid, state);
            return null;
        }

        // The parts of an encrypted "GUID|||..." limit, or null when it is not set. A payload of
        // another project throws.
        private static string[] Limit(XmlElement misc, string name)
        {
            // An empty attribute means no limit.
            if (misc.GetAttribute(name) == "")
            {
                return null;
            }
            // Part 0 is the project GUID and the following parts are the limit values. Empty parts
            // are kept so that positions stay fixed.
            string[] parts = EncryptHelper.DecryptString(misc.GetAttribute(name), "LIMITS_KEY_PLACEHOLDER").Split(new string[] { "|||" }, StringSplitOptions.None);
            if (parts[0] != misc.GetAttribute("GUID"))
            {
                throw new InvalidDataException(name);
            }
            return parts;
        }

        // True when the list is not set or holds the value; names are split on commas, semicolons
        // and line breaks.
        private static bool IsListed(XmlElement misc, string name, string value, bool encrypted)
        {
            string list = misc.GetAttribute(name);
            if (list == "")
            {
                return true;
            }
            if (encrypted)
            {
                list = EncryptHelper.DecryptString(list, "RESTRICTIONS_KEY_PLACEHOLDER");
            }
            // A list "PC1; pc2" splits into "PC1" and " pc2"; trimming and the case-insensitive
            // compare let "PC2" match. Empty pieces from "\r\n" never match a non-empty name.
            foreach (string item in list.Split(',', ';', '\r', '\n'))
            {
                if (string.Compare(item.Trim(), value, true) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        private static string StateFile(string guid)
        {
            // One folder in the roaming application data holds the files of all projects, and it
            // is created on every call if missing.
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "EXESlideshow");
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, guid + ".txt");
        }

        // Starts, first start (UTC file time) and seconds read.
        private static string[] ReadState(string guid)
        {
            if (File.Exists(StateFile(guid)))
            {
                return File.ReadAllText(StateFile(guid)).Split('|');
            }
            // With no file yet, the first start is taken as now; it is stored only once a start
            // passes every check.
            return new string[] { "0", DateTime.UtcNow.ToFileTimeUtc().ToString(), "0" };
        }

        private static void WriteState(string guid, string[] state)
        {
            File.WriteAllText(StateFile(guid), string.Join("|", state));
        }

        private static string AskPassword()
        {
            // Enter presses OK through AcceptButton; closing the window gives a result other than
            // OK, and the method then returns null.
            Form frm = new Form();
            frm.Text = "Password";
            frm.FormBorderStyle = FormBorderStyle.FixedDialog;
            frm.StartPosition = FormStartPosition.CenterScreen;
            frm.ClientSize = new Size(300, 90);
            Label lblPassword = new Label();
            lblPassword.Text = "Please enter the Password :";
            lblPassword.SetBounds(10, 10, 280, 20);
            TextBox txtPassword = new TextBox();
            txtPassword.PasswordChar = '*';
            txtPassword.SetBounds(10, 32, 280, 20);
            Button btnOK = new Button();
            btnOK.Text = "OK";
            btnOK.DialogResult = DialogResult.OK;
            btnOK.SetBounds(215, 60, 75, 24);
            frm.Controls.Add(lblPassword);
            frm.Controls.Add(txtPassword);
            frm.Controls.Add(btnOK);
            frm.AcceptButton = btnOK;
            if (frm.ShowDialog() != DialogResult.OK)
            {
                return null;
            }
            return txtPassword.Text;
        }

        public frmSlideshow(XmlElement misc)
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            // The pages come in the order the converter embedded them.
            foreach (string name in asm.GetManifestResourceNames())
            {
                Stream stream = asm.GetManifestResourceStream(name);
                // The extension check ignores case, so PAGE0001.PNG counts as a page.
                string ext = Path.GetExtension(name).ToLower();
                if (ext == ".png" || ext == ".jpg" || ext == ".jpeg" || ext == ".bmp" || ext == ".gif")
                {
                    // Reads the whole resource into memory.
                    byte[] data = new BinaryReader(stream).ReadBytes((int)stream.Length);
                    if (misc.GetAttribute("EncryptImages") == "True")
                    {
                        data = EncryptHelper.DecryptBytes(data, "IMAGE_ENCRYPTION_KEY_PLACEHOLDER");
                    }
                    pages.Add(data);
                }
                else if (name.EndsWith("belbenexAudioBackgroundMusic.wav"))
                {
                    // SoundPlayer reads the wave data from this resource stream when it plays.
                    player = new SoundPlayer(stream);
                }
            }

            Text = misc.GetAttribute("WindowTitle");
            // Parsed as a Win32 colour number, whose low byte is red: 255 gives red and 0 gives
            // black.
            BackColor = ColorTranslator.FromWin32(int.Parse(misc.GetAttribute("BackgroundColor")));
            Size = new Size(800, 600);
            // 800x600 is the size the window restores to from maximized.
            WindowState = FormWindowState.Maximized;
            if (misc.GetAttribute("ShowFullScreen") == "True")
            {
                // A maximized window with no border fills the screen.
                FormBorderStyle = FormBorderStyle.None;
            }
            picSlide.Dock = DockStyle.Fill;
            picSlide.BackColor = BackColor;
            PictureBoxSizeMode[] sizeModes = new PictureBoxSizeMode[] { PictureBoxSizeMode.Zoom, PictureBoxSizeMode.CenterImage, PictureBoxSizeMode.StretchImage };
            // 0, 1 and 2 pick Zoom, CenterImage and StretchImage; any other value throws here.
            picSlide.SizeMode = sizeModes[int.Parse(misc.GetAttribute("SizeMode"))];
            Controls.Add(picSlide);

            loopSlideshow = misc.GetAttribute("LoopSlideshow") == "True";
            // Any other transition advances on a timer; the arrow keys work either way.
            if (int.Parse(misc.GetAttribute("ImageTransition")) != NoneArrowsImageTransition)
            {
                // Converts seconds to milliseconds with a 1 ms floor: "2.5" gives 2500 and "0"
                // gives 1.
                timSlide.Interval = Math.Max(1, (int)(decimal.Parse(misc.GetAttribute("StayOnSlide"), CultureInfo.InvariantCulture) * 1000));
                timSlide.Tick += new EventHandler(timSlide_Tick);
                timSlide.Start();
            }
            if (player != null)
            {
                if (misc.GetAttribute("BackgroundMusicLoop") == "True")
                {
                    player.PlayLooping();
                }
                else
                {
                    player.Play();
                }
            }
            // Set by CheckRestrictions just before: 99.5 s left closes the window after 99500 ms.
            if (remainingSeconds >= 0)
            {
                timReading.Interval = Math.Max(1, (int)(remainingSeconds * 1000));
                timReading.Tick += new EventHandler(timReading_Tick);
                timReading.Start();
            }
            // With no pages this does nothing and the window stays empty.
            ShowPage(0);
        }

        private void timReading_Tick(object sender, EventArgs e)
        {
            // Closing ends Application.Run, and Main then adds this session's time.
            Close();
        }

        private void ShowPage(int index)
        {
            // Rejecting out-of-range indexes makes the arrow keys stop at both ends instead of
            // wrapping.
            if (index < 0 || index >= pages.Count || index == current)
            {
                return;
            }
            current = index;
            Image old = picSlide.Image;
            // The MemoryStream stays open because a GDI+ image loaded from a stream needs it for
            // its lifetime.
            picSlide.Image = Image.FromStream(new MemoryStream(pages[index]));
            // The old image is disposed only after the new one is assigned, so the box never
            // paints a disposed image.
            if (old != null)
            {
                old.Dispose();
            }
        }

        private void timSlide_Tick(object sender, EventArgs e)
        {
            // Advances, wraps to the first page when looping, or stops on the last page.
            if (current + 1 < pages.Count)
            {
                ShowPage(current + 1);
            }
            else if (loopSlideshow)
            {
                ShowPage(0);
            }
            else
            {
                timSlide.Stop();
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Arrow keys are caught here, before any child control sees them; returning true marks
            // them handled.
            if (keyData == Keys.Right || keyData == Keys.Down)
            {
                ShowPage(current + 1);
                return true;
            }
            if (keyData == Keys.Left || keyData == Keys.Up)
            {
                ShowPage(current - 1);
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
