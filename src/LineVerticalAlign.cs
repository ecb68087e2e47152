/*
 * Defines three vertical alignments; Top is zero, so unset fields default to it.
 */
namespace PDFToEXEConverter
{
    public enum LineVerticalAlign
    {
        Top,
        Middle,
        Bottom
    }
}
