using System.Drawing;

namespace PDFToEXEConverter
{
    public static class LogoTextWriter
    {
        public static Image AddLogoText(Image image, string text, int position, int offsetX, int offsetY)
        {
            return image;
        }
    }
}
