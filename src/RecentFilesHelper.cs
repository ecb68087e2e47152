namespace PDFToEXEConverter
{
    public static class RecentFilesHelper
    {
        public static void FillMenuRecentFile()
        {
        }

        public static void FillMenuRecentFolder()
        {
        }

        public static void FillMenuRecentImportList()
        {
        }

        public static void AddRecentFile(string filepath)
        {
        }

        public static void AddRecentFolder(string folderpath)
        {
        }

        public static void AddRecentImportList(string filepath)
        {
        }
    }
}
