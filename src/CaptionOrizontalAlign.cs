/*
 * Defines three horizontal alignments; Left is zero, so unset fields default to it.
 */
namespace PDFToEXEConverter
{
    public enum CaptionOrizontalAlign
    {
        Left,
        Center,
        Right
    }
}
