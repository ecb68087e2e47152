namespace PDFToEXEConverter
{
    public static class ucVideoImage
    {
        // No image control uses it here; frmMain_KeyUp clears it on Shift release.
        public static bool SelectingShiftImages = false;
    }
}
