namespace PDFToEXEConverter
{
    public partial class frmAdeia : CustomForm
    {
    }
}
