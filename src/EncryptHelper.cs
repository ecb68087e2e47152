using System;
using System.Security.Cryptography;
using System.Text;

namespace PDFToEXEConverter
{
    // Written in C# 2: the slideshow template compiles this file too, with the old compiler.
    public class EncryptHelper
    {
        private static readonly byte[] Salt = Encoding.ASCII.GetBytes("PDFToEXEConverter");

        public static string EncryptString(string text, string key)
        {
            return Convert.ToBase64String(EncryptBytes(Encoding.UTF8.GetBytes(text), key));
        }

        public static string DecryptString(string text, string key)
        {
            return Encoding.UTF8.GetString(DecryptBytes(Convert.FromBase64String(text), key));
        }

        public static byte[] EncryptBytes(byte[] data, string key)
        {
            return Transform(data, key, true);
        }

        public static byte[] DecryptBytes(byte[] data, string key)
        {
            return Transform(data, key, false);
        }

        private static byte[] Transform(byte[] data, string key, bool encrypt)
        {
            // AES (Rijndael with its default 128-bit block); key and IV both come from the key text.
            Rfc2898DeriveBytes derived = new Rfc2898DeriveBytes(key, Salt);
            RijndaelManaged aes = new RijndaelManaged();
            aes.Key = derived.GetBytes(32);
            aes.IV = derived.GetBytes(16);
            ICryptoTransform transform = encrypt ? aes.CreateEncryptor() : aes.CreateDecryptor();
            return transform.TransformFinalBlock(data, 0, data.Length);
        }
    }
}
