/*
 * Lists the offered languages and applies the saved one at startup: SetLanguage sets the UI
 * culture and refills the shared table that TranslateHelper.Translate reads. The three lists run
 * in parallel, so one index picks a code, its name and its image.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace PDFToEXEConverter
{
    public class frmLanguage : CustomForm
    {
        public static List<string> LangCodes = new List<string>() { "en", "de" };
        public static List<string> LangDesc = new List<string>() { "English", "Deutsch" };
        public static List<Image> LangImg = new List<Image>() { null, null };

        /// <summary>
        /// Applies Settings Language: the UI culture and the translation table, read from
        /// Language.[code].txt next to the program (one "English text TAB translation" a line).
        /// </summary>
        public static void SetLanguage()
        {
            string code = Properties.Settings.Default.Language;
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(code);
            TranslateHelper.Translations.Clear();

            string langfile = Path.Combine(Application.StartupPath, "Language." + code + ".txt");
            // The table is already cleared, so without a file Translate returns the English text.
            if (!File.Exists(langfile)) return;

            foreach (string line in File.ReadAllLines(langfile, Encoding.UTF8))
            {
                int tab = line.IndexOf('\t');
                // Lines without a tab, or starting with one, are skipped; a repeated key keeps its
                // last translation.
                if (tab > 0)
                {
                    TranslateHelper.Translations[line.Substring(0, tab)] = line.Substring(tab + 1);
                }
            }
        }
    }
}
