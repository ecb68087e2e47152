using System.Drawing;

namespace PDFToEXEConverter
{
    public static class RotateImageEXIF
    {
        public static Image RotateImageBasedOnExif(Image image)
        {
            return image;
        }
    }
}
