using System.Windows.Forms;

namespace PDFToEXEConverter
{
    public partial class frmProgress : CustomForm
    {
        public static frmProgress Instance = null;
        public ProgressBar progressBar1 = new ProgressBar();
        public Label lblOutputFile = new Label();
        public Label lblJoinNumber = new Label();
        public Timer timTime = new Timer();

        public frmProgress()
        {
            Instance = this;
        }
    }
}
