/*
 * Draws an image file onto a bitmap, scaled to width by height, at one of nine grid positions plus
 * an offset and with the given opacity. It changes and returns the same bitmap.
 */
using System.Drawing;
using System.Drawing.Imaging;

namespace PDFToEXEConverter
{
    public static class WatermarkHelper
    {
        public static Bitmap AddWatermark(Bitmap bitmap, int position, int width, int height, int opacity, int offsetX, int offsetY, string imagefile)
        {
            // Position runs row by row over a 3 by 3 grid: 5 gives column 2 and row 1.
            CaptionOrizontalAlign horizontal = (CaptionOrizontalAlign)(position % 3);
            LineVerticalAlign vertical = (LineVerticalAlign)(position / 3);
            // As in LogoTextWriter: none, half or all of the free space.
            int x = offsetX + (bitmap.Width - width) * (int)horizontal / 2;
            // For a bitmap 600 high, a watermark 100 high and row 1, y is offsetY + 500 * 1 / 2 =
            // offsetY + 250.
            int y = offsetY + (bitmap.Height - height) * (int)vertical / 2;
            using (Image watermark = Image.FromFile(imagefile))
            using (Graphics g = Graphics.FromImage(bitmap))
            using (ImageAttributes attributes = new ImageAttributes())
            {
                ColorMatrix matrix = new ColorMatrix();
                // Matrix33 scales alpha, so an opacity of 40 draws at 0.4.
                matrix.Matrix33 = opacity / 100f;
                attributes.SetColorMatrix(matrix);
                g.DrawImage(watermark, new Rectangle(x, y, width, height), 0, 0, watermark.Width, watermark.Height, GraphicsUnit.Pixel, attributes);
            }
            return bitmap;
        }
    }
}
