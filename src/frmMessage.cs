using System.Windows.Forms;

namespace PDFToEXEConverter
{
    public partial class frmMessage : CustomForm
    {
        public Label lblMsg = new Label();
        public TextBox txtMsg = new TextBox();

        public frmMessage()
        {
        }

        public frmMessage(bool commandline)
        {
        }
    }
}
