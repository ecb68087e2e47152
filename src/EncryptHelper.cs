namespace PDFToEXEConverter
{
    public class EncryptHelper
    {
        public static string EncryptString(string text, string key)
        {
            return text;
        }

        public static string DecryptString(string text, string key)
        {
            return text;
        }

        public static byte[] EncryptBytes(byte[] data, string key)
        {
            return data;
        }

        public static byte[] DecryptBytes(byte[] data, string key)
        {
            return data;
        }
    }
}
