using System;
using System.Windows.Forms;

namespace PDFToEXEConverter
{
    static class Program
    {
        /// <summary>
        /// "/cmd path ..." converts the paths with the saved options and exits; any other
        /// arguments are added to the list of the main window.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            frmLanguage.SetLanguage();

            if (args.Length > 0 && args[0].ToLower() == "/cmd")
            {
                Module.IsCommandLine = true;
                Module.args = new string[args.Length - 1];
                Array.Copy(args, 1, Module.args, 0, args.Length - 1);

                frmMain frm = new frmMain();
                frm.SilentAdd = true;
                frm.ShowInTaskbar = false;
                frm.Opacity = 0;
                // Showing the form raises Load, which adds the paths.
                frm.Show();
                frm.tsbConvertToEXE_Click(null, null);

                Environment.Exit(frm.Err == string.Empty ? 0 : 1);
            }

            Module.args = args;
            Application.Run(new frmMain());
        }
    }
}
