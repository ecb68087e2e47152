/*
 * Holds program-wide state and helpers. IsCommandLine switches every message helper between
 * console output and message boxes, always with translated text. TempFolder lazily creates one
 * working folder per conversion, and every temporary path it hands out or is given is recorded in
 * GeneratedTemporaryFiles.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace PDFToEXEConverter
{
    public static class Module
    {
        public static string[] args = null;
        /// <summary>
        /// When true, messages go to the console and questions are answered Yes without asking.
        /// </summary>
        public static bool IsCommandLine = false;

        // Nothing in these sources sets it; the please-buy dialog reads it after a conversion.
        public static bool LimitReached = false;

        public static string ShortApplicationTitle = Assembly.GetExecutingAssembly().GetName().Name;
        /// <summary>
        /// ToString(2) keeps only the major and minor parts of the assembly version.
        /// </summary>
        public static string ApplicationTitle = ShortApplicationTitle + " " + Assembly.GetExecutingAssembly().GetName().Version.ToString(2);

        public static string BuyURL = "http://vendor.example/buy.php";
        public static string HelpURL = "http://vendor.example/help.php";
        public static string DownloadURL = "http://vendor.example/downloads/PDFToEXEConverter.exe";

        /// <summary>
        /// Dialog filter text in label|patterns pairs, with patterns separated by semicolons.
        /// </summary>
        public static string AudioFilesFilter = "Audio Files (*.mp3;*.wav;*.wma;*.ogg;*.m4a;*.aac;*.flac)|*.mp3;*.wav;*.wma;*.ogg;*.m4a;*.aac;*.flac|All Files (*.*)|*.*";

        /// <summary>
        /// Resolved beside the program's executable.
        /// </summary>
        public static string VideoOptionsFile = Path.Combine(Application.StartupPath, "VideoOptions.xml");

        /// <summary>
        /// Both the TempFolder getter and setter add to this list.
        /// </summary>
        public static List<string> GeneratedTemporaryFiles = new List<string>();

        /// <summary>
        /// Empty means no working folder exists yet.
        /// </summary>
        public static string TempFolderGUID = "";
        private static string _TempFolder = "";

        /// <summary>
        /// The folder a conversion works in. After TempFolderGUID is cleared the next read makes a
        /// fresh folder under the system temp path.
        /// </summary>
        public static string TempFolder
        {
            get
            {
                if (TempFolderGUID == string.Empty)
                {
                    TempFolderGUID = Guid.NewGuid().ToString();
                    _TempFolder = Path.Combine(Path.GetTempPath(), TempFolderGUID);
                    // The folder is created when the GUID is first made, so a caller never
                    // receives a path that does not exist yet.
                    Directory.CreateDirectory(_TempFolder);
                    GeneratedTemporaryFiles.Add(_TempFolder);
                }
                return _TempFolder;
            }
            set
            {
                _TempFolder = value;
                // The last path segment becomes the GUID, so the getter keeps this folder. A path
                // ending in a separator gives an empty name, and the next read then makes a fresh
                // folder.
                TempFolderGUID = Path.GetFileName(value);
                GeneratedTemporaryFiles.Add(value);
            }
        }

        public static bool IsWindows64Bit
        {
            // This reports the operating system, not whether this process runs as 64-bit.
            get { return Environment.Is64BitOperatingSystem; }
        }

        public static bool IsPDFDocument(string filepath)
        {
            // The check ignores case, so "report.PDF" counts; a file with no extension gives ""
            // and fails.
            return Path.GetExtension(filepath).ToLower() == ".pdf";
        }

        public static string XmlEncode(string text)
        {
            // "&" is replaced first so that the entities made by the later replacements are not
            // escaped again: "a<b" becomes "a&lt;b", not "a&amp;lt;b".
            return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("'", "&apos;");
        }

        public static void DeleteFileInfo(string filepath)
        {
            if (!File.Exists(filepath)) return;
            FileInfo fi = new FileInfo(filepath);
            // Clears read-only and other attributes first, because FileInfo.Delete refuses a
            // read-only file.
            fi.Attributes = FileAttributes.Normal;
            fi.Delete();
        }

        public static void ShowMessage(string msg)
        {
            if (IsCommandLine)
            {
                Console.WriteLine(TranslateHelper.Translate(msg));
            }
            else
            {
                MessageBox.Show(TranslateHelper.Translate(msg), ApplicationTitle);
            }
        }

        // With no user to ask on the command line, the question is printed and taken as Yes.
        public static DialogResult ShowQuestionDialog(string msg, string title)
        {
            if (IsCommandLine)
            {
                Console.WriteLine(TranslateHelper.Translate(msg));
                return DialogResult.Yes;
            }
            return MessageBox.Show(TranslateHelper.Translate(msg), TranslateHelper.Translate(title), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        public static void ShowError(string msg)
        {
            if (IsCommandLine)
            {
                // Errors go to standard error, so they can be told apart from normal output.
                Console.Error.WriteLine(TranslateHelper.Translate(msg));
            }
            else
            {
                MessageBox.Show(TranslateHelper.Translate(msg), ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
