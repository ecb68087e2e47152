/*
 * Defines two license message kinds; License_Expired is zero, the default when unset.
 */
namespace PDFToEXEConverter
{
    public enum DisplayMessageType1
    {
        License_Expired,
        License_N_Days_Remaining
    }
}
