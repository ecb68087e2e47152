/*
 * Compares a version string from the web with this assembly's version and offers the download link
 * when the web version is newer. With silent set, only the offer is ever shown.
 * InitializeCheckVersionWeek runs a silent check at most once every seven days.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using PDFToEXEConverter.Properties;

namespace PDFToEXEConverter
{
    public static class UpdateHelper
    {
        /// <summary>
        /// Reads the newest version number from Settings VersionURL (a text file) and offers the
        /// download when it is newer than this program.
        /// </summary>
        public static void CheckVersion(bool silent)
        {
            bool newer;
            try
            {
                using (WebClient wc = new WebClient())
                {
                    newer = IsNewerVersion(wc.DownloadString(Settings.Default.VersionURL));
                }
            }
            catch
            {
                // Any failure ends the check, whether it is a network error or text that Version
                // cannot parse.
                if (!silent) Module.ShowMessage("Could not check for a new version !");
                return;
            }

            if (newer)
            {
                if (Module.ShowQuestionDialog("A new version is available. Do you want to download it ?", "New Version") == DialogResult.Yes)
                {
                    Process.Start(Module.DownloadURL);
                }
            }
            else if (!silent)
            {
                Module.ShowMessage("You have the latest version");
            }
        }

        public static bool IsNewerVersion(string version)
        {
            // Version compares part by part, so "1.10" counts as newer than "1.9". Trim drops a
            // trailing newline from the downloaded text.
            return new Version(version.Trim()) > Assembly.GetExecutingAssembly().GetName().Version;
        }

        public static void InitializeCheckVersionWeek()
        {
            if (DateTime.Now - Settings.Default.LastVersionCheck < TimeSpan.FromDays(7)) return;

            CheckVersion(true);
            // The time is stored even when the check failed, because CheckVersion catches its
            // errors. A failed check therefore waits another week.
            Settings.Default.LastVersionCheck = DateTime.Now;
            Settings.Default.Save();
        }
    }
}
