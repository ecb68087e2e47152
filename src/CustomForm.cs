using System.Windows.Forms;

namespace PDFToEXEConverter
{
    /// <summary>
    /// The base form of the program's windows.
    /// </summary>
    public class CustomForm : Form
    {
    }
}
