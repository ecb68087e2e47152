namespace PDFToEXEConverter
{
    public partial class frmPleaseBuy : CustomForm
    {
    }
}
