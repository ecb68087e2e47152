/*
 * Edits the output file name pattern. The dialog starts from the pattern box of frmMain.Instance,
 * so the main form must exist first. OK stores the text in the EXEFilename setting and copies it
 * back to that box. A static helper saves an image in the format named by its path's extension.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace PDFToEXEConverter
{
    public partial class frmOptions : CustomForm
    {
        public frmOptions()
        {
            InitializeComponent();
            txtEXEFilename.Text = frmMain.Instance.txtEXEFilename.Text;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Properties.Settings.Default.EXEFilename = txtEXEFilename.Text;
            frmMain.Instance.txtEXEFilename.Text = txtEXEFilename.Text;
        }

        public static void SaveImageForRotateEXIF(string filepath, Image image)
        {
            ImageFormat format = ImageFormat.Png;
            // ToLower makes the match ignore case, so "photo.JPEG" saves as Jpeg; any other
            // extension, or none, keeps Png.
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
