using System.Windows.Forms;

namespace PDFToEXEConverter
{
    public partial class frmMultipleFiles : CustomForm
    {
        public TextBox txtFiles = new TextBox();

        public frmMultipleFiles(bool readOnly, string files)
        {
        }
    }
}
