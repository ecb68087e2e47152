/*
 * Holds one static flag, RenMove, which starts true.
 */
namespace PDFToEXEConverter
{
    public partial class frmPurchase : CustomForm
    {
        public static bool RenMove = true;
    }
}
