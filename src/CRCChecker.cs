/*
 * Appends a CRC-32 of the file's whole content to the end of that same file, so the four bytes
 * written are not covered by the checksum they carry.
 */
using System;
using System.IO;

namespace PDFToEXEConverter
{
    public static class CRCChecker
    {
        public static void WriteCRC(string exefile)
        {
            // CRC-32 (the zip polynomial), appended as four bytes, low byte first.
            uint crc = 0xFFFFFFFF;
            // The whole file is read into memory before the append stream opens, so the checksum
            // sees only the old content.
            foreach (byte b in File.ReadAllBytes(exefile))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
                }
            }
            using (FileStream fs = new FileStream(exefile, FileMode.Append))
            {
                fs.Write(BitConverter.GetBytes(~crc), 0, 4);
            }
        }
    }
}
