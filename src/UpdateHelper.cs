namespace PDFToEXEConverter
{
    public static class UpdateHelper
    {
        public static void CheckVersion(bool silent)
        {
        }

        public static void InitializeCheckVersionWeek()
        {
        }
    }
}
