using System.Windows.Forms;

namespace PDFToEXEConverter
{
    public partial class frmMailMessage : CustomForm
    {
        public TextBox txtFrom = new TextBox();
        public TextBox txtTo = new TextBox();
        public TextBox txtSubject = new TextBox();
        public TextBox txtBody = new TextBox();
    }
}
