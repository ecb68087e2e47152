using System.Drawing;

namespace PDFToEXEConverter
{
    public static class WatermarkHelper
    {
        public static Bitmap AddWatermark(Bitmap bitmap, int position, int width, int height, int opacity, int offsetX, int offsetY, string imagefile)
        {
            return bitmap;
        }
    }
}
