namespace PDFToEXEConverter
{
    public static class OutputFolderHelper
    {
        public static void LoadOutputFolders()
        {
        }

        public static void SaveOutputFolder(string path)
        {
        }
    }
}
