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
    // The slideshow built from the pages and the project.xml that the converter embeds (C# 2).
    public class frmSlideshow : Form
    {
        // Index of "None - Use Arrows to Move", the last entry of the converter's transition list.
        private const int NoneArrowsImageTransition = 27;

        private PictureBox picSlide = new PictureBox();
        private Timer timSlide = new Timer();
        private List<byte[]> pages = new List<byte[]>();
        private SoundPlayer player;
        private int current = -1;
        private bool loopSlideshow;

        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            XmlDocument doc = new XmlDocument();
            doc.Load(Assembly.GetExecutingAssembly().GetManifestResourceStream("EXESlideshow.project.xml"));
            XmlElement misc = (XmlElement)doc.SelectSingleNode("/Project/Misc");

            if (misc.GetAttribute("AskForPassword") == "True")
            {
                string password = EncryptHelper.DecryptString(misc.GetAttribute("AskForPasswordValue"), "RESTRICTIONS_KEY_PLACEHOLDER");
                if (AskPassword() != password)
                {
                    MessageBox.Show("Wrong Password !");
                    return;
                }
            }
            if (misc.GetAttribute("MessageOnStart") != "")
            {
                MessageBox.Show(misc.GetAttribute("MessageOnStart"));
            }
            Application.Run(new frmSlideshow(misc));
            if (misc.GetAttribute("MessageOnExit") != "")
            {
                MessageBox.Show(misc.GetAttribute("MessageOnExit"));
            }
        }

        private static string AskPassword()
        {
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
                string ext = Path.GetExtension(name).ToLower();
                if (ext == ".png" || ext == ".jpg" || ext == ".jpeg" || ext == ".bmp" || ext == ".gif")
                {
                    byte[] data = new BinaryReader(stream).ReadBytes((int)stream.Length);
                    if (misc.GetAttribute("EncryptImages") == "True")
                    {
                        data = EncryptHelper.DecryptBytes(data, "IMAGE_ENCRYPTION_KEY_PLACEHOLDER");
                    }
                    pages.Add(data);
                }
                else if (name.EndsWith("belbenexAudioBackgroundMusic.wav"))
                {
                    player = new SoundPlayer(stream);
                }
            }

            Text = misc.GetAttribute("WindowTitle");
            BackColor = ColorTranslator.FromWin32(int.Parse(misc.GetAttribute("BackgroundColor")));
            Size = new Size(800, 600);
            WindowState = FormWindowState.Maximized;
            if (misc.GetAttribute("ShowFullScreen") == "True")
            {
                FormBorderStyle = FormBorderStyle.None;
            }
            picSlide.Dock = DockStyle.Fill;
            picSlide.BackColor = BackColor;
            PictureBoxSizeMode[] sizeModes = new PictureBoxSizeMode[] { PictureBoxSizeMode.Zoom, PictureBoxSizeMode.CenterImage, PictureBoxSizeMode.StretchImage };
            picSlide.SizeMode = sizeModes[int.Parse(misc.GetAttribute("SizeMode"))];
            Controls.Add(picSlide);

            loopSlideshow = misc.GetAttribute("LoopSlideshow") == "True";
            if (int.Parse(misc.GetAttribute("ImageTransition")) != NoneArrowsImageTransition)
            {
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
            ShowPage(0);
        }

        private void ShowPage(int index)
        {
            if (index < 0 || index >= pages.Count || index == current)
            {
                return;
            }
            current = index;
            Image old = picSlide.Image;
            picSlide.Image = Image.FromStream(new MemoryStream(pages[index]));
            if (old != null)
            {
                old.Dispose();
            }
        }

        private void timSlide_Tick(object sender, EventArgs e)
        {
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
