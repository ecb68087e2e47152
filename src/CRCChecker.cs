namespace PDFToEXEConverter
{
    public static class CRCChecker
    {
        public static void WriteCRC(string exefile)
        {
        }
    }
}
