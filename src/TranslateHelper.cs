using System.Collections.Generic;

namespace PDFToEXEConverter
{
    public static class TranslateHelper
    {
        // English text -> text of the current language; empty for English.
        public static Dictionary<string, string> Translations = new Dictionary<string, string>();

        public static string Translate(string text)
        {
            string translated;
            if (Translations.TryGetValue(text, out translated))
            {
                return translated;
            }
            return text;
        }
    }
}
