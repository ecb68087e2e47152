using System.Drawing;

namespace PDFToEXEConverter
{
    public partial class frmOptions : CustomForm
    {
        public static void SaveImageForRotateEXIF(string filepath, Image image)
        {
        }
    }
}
