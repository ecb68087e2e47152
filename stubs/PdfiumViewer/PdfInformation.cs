// Stands in for PdfiumViewer's PdfInformation: the document information entries PdfDocument.GetInformation reads.
using System;

namespace PdfiumViewer
{
    public class PdfInformation
    {
        public string Title { get; set; }
        public string Author { get; set; }
        public string Subject { get; set; }
        public string Keywords { get; set; }
        public string Creator { get; set; }
        public string Producer { get; set; }
        public DateTime? CreationDate { get; set; }
        public DateTime? ModificationDate { get; set; }
    }
}
