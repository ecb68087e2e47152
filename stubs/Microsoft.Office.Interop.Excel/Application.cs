namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
    }
}
