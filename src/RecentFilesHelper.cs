/*
 * Keeps three lists of recent paths (files, folders and import lists) in the application settings
 * and shows each one as a drop-down menu on the main form. Each Add method merges a path into its
 * stored list, saves the settings and then rebuilds that menu. A rebuilt item passes its path to
 * the form's add method, or to an Excel import for import lists. When frmMain.Instance is null,
 * the menu is not rebuilt, but the path is still saved.
 */
using System;
using System.IO;
using System.Windows.Forms;
using PDFToEXEConverter.Properties;

namespace PDFToEXEConverter
{
    public static class RecentFilesHelper
    {
        public static void FillMenuRecentFile()
        {
            if (frmMain.Instance == null) return;
            FillMenu(frmMain.Instance.recentFilesToolStripMenuItem, Settings.Default.RecentFiles, frmMain.Instance.AddFile);
        }

        public static void FillMenuRecentFolder()
        {
            if (frmMain.Instance == null) return;
            FillMenu(frmMain.Instance.recentFoldersToolStripMenuItem, Settings.Default.RecentFolders, frmMain.Instance.AddFolder);
        }

        public static void FillMenuRecentImportList()
        {
            if (frmMain.Instance == null) return;
            FillMenu(frmMain.Instance.recentImportListsToolStripMenuItem, Settings.Default.RecentImportLists, delegate(string path) { new ExcelImporter().ImportListExcel(path); });
        }

        public static void AddRecentFile(string filepath)
        {
            // The merged list replaces the stored string. Save then persists it before the menu is
            // read back from the same setting.
            Settings.Default.RecentFiles = OutputFolderHelper.AddToList(Settings.Default.RecentFiles, filepath);
            Settings.Default.Save();
            FillMenuRecentFile();
        }

        public static void AddRecentFolder(string folderpath)
        {
            Settings.Default.RecentFolders = OutputFolderHelper.AddToList(Settings.Default.RecentFolders, folderpath);
            Settings.Default.Save();
            FillMenuRecentFolder();
        }

        public static void AddRecentImportList(string filepath)
        {
            Settings.Default.RecentImportLists = OutputFolderHelper.AddToList(Settings.Default.RecentImportLists, filepath);
            Settings.Default.Save();
            FillMenuRecentImportList();
        }

        private static void FillMenu(ToolStripMenuItem menu, string list, Action<string> add)
        {
            // The menu is emptied first, so each rebuild shows the stored list exactly once.
            menu.DropDownItems.Clear();
            foreach (string path in OutputFolderHelper.SplitList(list))
            {
                // Each click handler captures its own copy, so an item always acts on the path it
                // shows.
                string p = path;
                // An entry whose file or folder is gone since is passed over.
                menu.DropDownItems.Add(p, null, delegate
                {
                    if (File.Exists(p) || Directory.Exists(p))
                    {
                        add(p);
                    }
                });
            }
        }
    }
}
