namespace PDFToEXEConverter
{
    public static class ImagesViewHelper
    {
        // Nothing here reaches it: timer3, its only caller, is never started.
        public static void GeneratePreviewItems()
        {
        }
    }
}
