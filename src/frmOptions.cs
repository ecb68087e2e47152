using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace PDFToEXEConverter
{
    public partial class frmOptions : CustomForm
    {
        public static void SaveImageForRotateEXIF(string filepath, Image image)
        {
            ImageFormat format = ImageFormat.Png;
            switch (Path.GetExtension(filepath).ToLower())
            {
                case ".jpg":
                case ".jpeg":
                    format = ImageFormat.Jpeg;
                    break;
                case ".bmp":
                    format = ImageFormat.Bmp;
                    break;
                case ".gif":
                    format = ImageFormat.Gif;
                    break;
                case ".tif":
                case ".tiff":
                    format = ImageFormat.Tiff;
                    break;
            }
            image.Save(filepath, format);
        }
    }
}
