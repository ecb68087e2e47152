using System;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;

namespace PDFToEXEConverter
{
    // Written in C# 2: the slideshow template compiles this file too, and checks the signature
    // that GetMachineSignature.exe shows.
    public static class MachineSignature
    {
        // A hash of the computer name, the processor count and the lowest hardware address of the
        // network adapters, as four groups of four hex digits.
        public static string Get()
        {
            string address = "";
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                string a = ni.GetPhysicalAddress().ToString();
                if (ni.NetworkInterfaceType != NetworkInterfaceType.Loopback && a != "" && (address == "" || string.CompareOrdinal(a, address) < 0))
                {
                    address = a;
                }
            }
            byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "|" + Environment.ProcessorCount + "|" + address));
            string hex = BitConverter.ToString(hash, 0, 8).Replace("-", "");
            return hex.Substring(0, 4) + "-" + hex.Substring(4, 4) + "-" + hex.Substring(8, 4) + "-" + hex.Substring(12, 4);
        }
    }
}
