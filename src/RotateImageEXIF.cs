/*
 * Turns an image in place so that it matches its EXIF orientation tag, then removes the tag.
 * Calling it again on the same image therefore turns it no further.
 */
using System;
using System.Drawing;

namespace PDFToEXEConverter
{
    public static class RotateImageEXIF
    {
        // Turn and flip for each value 1 to 8 of the EXIF orientation tag.
        private static readonly RotateFlipType[] Turns = { RotateFlipType.RotateNoneFlipNone, RotateFlipType.RotateNoneFlipNone,
            RotateFlipType.RotateNoneFlipX, RotateFlipType.Rotate180FlipNone, RotateFlipType.Rotate180FlipX,
            RotateFlipType.Rotate90FlipX, RotateFlipType.Rotate90FlipNone, RotateFlipType.Rotate270FlipX, RotateFlipType.Rotate270FlipNone };

        public static Image RotateImageBasedOnExif(Image image)
        {
            const int OrientationTag = 0x0112;
            // An image without the tag is returned unchanged, because GetPropertyItem would throw
            // for a missing id.
            if (Array.IndexOf(image.PropertyIdList, OrientationTag) < 0)
            {
                return image;
            }
            int orientation = image.GetPropertyItem(OrientationTag).Value[0];
            // Values outside 1 to 8 leave both the image and the tag as they are. Slot 0 of Turns
            // is filler, so the tag value indexes the table directly: 6 gives Rotate90FlipNone.
            if (orientation >= 1 && orientation <= 8)
            {
                image.RotateFlip(Turns[orientation]);
                image.RemovePropertyItem(OrientationTag);
            }
            return image;
        }
    }
}
