using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PDFToEXEConverter.Properties;

namespace PDFToEXEConverter
{
    public static class OutputFolderHelper
    {
        /// <summary>
        /// The saved output folders follow the four fixed entries of cmbOutputDir (the last one
        /// is the separator), so the newest saved folder is entry 4.
        /// </summary>
        public static void LoadOutputFolders()
        {
            foreach (string folder in SplitList(Settings.Default.OutputFolders))
            {
                frmMain.Instance.cmbOutputDir.Items.Add(folder);
            }
        }

        public static void SaveOutputFolder(string path)
        {
            Settings.Default.OutputFolders = AddToList(Settings.Default.OutputFolders, path);

            if (frmMain.Instance == null) return;

            ComboBox cmb = frmMain.Instance.cmbOutputDir;
            while (cmb.Items.Count > 4)
            {
                cmb.Items.RemoveAt(4);
            }
            LoadOutputFolders();
        }

        public static List<string> SplitList(string list)
        {
            return new List<string>(list.Split(new string[] { "|||" }, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>
        /// Puts item first in a "|||"-joined list, without duplicate, keeping at most 10 entries.
        /// </summary>
        public static string AddToList(string list, string item)
        {
            List<string> items = SplitList(list);
            items.Remove(item);
            items.Insert(0, item);
            if (items.Count > 10)
            {
                items.RemoveRange(10, items.Count - 10);
            }
            return string.Join("|||", items);
        }
    }
}
