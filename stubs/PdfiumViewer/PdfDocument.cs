namespace PdfiumViewer
{
    public class PdfDocument
    {
    }
}
