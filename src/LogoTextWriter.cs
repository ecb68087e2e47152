/*
 * Draws one line of text onto the given image in place, using the saved logo font and colour. The
 * text goes at one of nine anchor positions, shifted by an offset, and the same image object is
 * returned.
 */
using System.Drawing;
using System.Drawing.Text;

namespace PDFToEXEConverter
{
    public static class LogoTextWriter
    {
        public static Image AddLogoText(Image image, string text, int position, int offsetX, int offsetY)
        {
            // Positions run 0 to 8 row by row: 5 gives 5 % 3 = 2 and 5 / 3 = 1, which is
            // right-aligned and vertically centred.
            CaptionOrizontalAlign horizontal = (CaptionOrizontalAlign)(position % 3);
            LineVerticalAlign vertical = (LineVerticalAlign)(position / 3);
            using (Graphics g = Graphics.FromImage(image))
            using (Brush brush = new SolidBrush(Properties.Settings.Default.LogoFontColor))
            {
                g.TextRenderingHint = TextRenderingHint.AntiAlias;
                Font font = Properties.Settings.Default.LogoFont;
                SizeF size = g.MeasureString(text, font);
                // Left/Top, Center/Middle and Right/Bottom are 0, 1 and 2: none, half or all of the free space.
                float x = offsetX + (image.Width - size.Width) * (int)horizontal / 2;
                float y = offsetY + (image.Height - size.Height) * (int)vertical / 2;
                g.DrawString(text, font, brush, x, y);
            }
            return image;
        }
    }
}
