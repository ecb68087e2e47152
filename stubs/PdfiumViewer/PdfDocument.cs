// Stands in for the PdfiumViewer library (a .NET wrapper of Google's pdfium), which is not served here:
// only the members PDFImageExtractor calls, by P/Invoke into libpdfium (NuGet bblanchon.PDFium.Linux).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;

namespace PdfiumViewer
{
    public class PdfDocument : IDisposable
    {
        private static bool initialized;
        private IntPtr document;

        public int PageCount { get; private set; }
        public IList<SizeF> PageSizes { get; private set; }

        public static PdfDocument Load(string path, string password)
        {
            return new PdfDocument(path, password);
        }

        private PdfDocument(string path, string password)
        {
            // Unlike PdfiumViewer, which runs every pdfium call under one shared lock, this stub
            // calls pdfium with no lock.
            if (!initialized)
            {
                FPDF_InitLibrary();
                initialized = true;
            }
            document = FPDF_LoadDocument(path, password);
            // Failure throws a plain Exception here, while PdfiumViewer throws its own
            // PdfException, so a catch for PdfException never sees this error.
            if (document == IntPtr.Zero)
            {
                // pdfium's error codes: 2 file, 3 format, 4 password, 5 security, 6 page.
                throw new Exception("Could not open the PDF document (pdfium error " + FPDF_GetLastError() + ")");
            }
            PageCount = FPDF_GetPageCount(document);
            PageSizes = new List<SizeF>();
            for (int i = 0; i < PageCount; i++)
            {
                IntPtr page = FPDF_LoadPage(document, i);
                PageSizes.Add(new SizeF((float)FPDF_GetPageWidth(page), (float)FPDF_GetPageHeight(page)));
                FPDF_ClosePage(page);
            }
        }

        public Image Render(int page, int width, int height, float dpiX, float dpiY, bool forPrinting)
        {
            IntPtr pdfPage = FPDF_LoadPage(document, page);
            IntPtr bitmap = FPDFBitmap_Create(width, height, 0);
            try
            {
                FPDFBitmap_FillRect(bitmap, 0, 0, width, height, 0xFFFFFFFF);
                // Flags: FPDF_ANNOT, plus FPDF_PRINTING for print output.
                FPDF_RenderPageBitmap(bitmap, pdfPage, 0, 0, width, height, 0, forPrinting ? 0x801 : 0x01);
                Bitmap result;
                using (Bitmap view = new Bitmap(width, height, width * 4, PixelFormat.Format32bppRgb, FPDFBitmap_GetBuffer(bitmap)))
                {
                    result = new Bitmap(view);
                }
                result.SetResolution(dpiX, dpiY);
                return result;
            }
            finally
            {
                FPDFBitmap_Destroy(bitmap);
                FPDF_ClosePage(pdfPage);
            }
        }

        public PdfInformation GetInformation()
        {
            PdfInformation info = new PdfInformation();
            info.Title = GetMetaText("Title");
            info.Author = GetMetaText("Author");
            info.Subject = GetMetaText("Subject");
            info.Keywords = GetMetaText("Keywords");
            info.Creator = GetMetaText("Creator");
            info.Producer = GetMetaText("Producer");
            info.CreationDate = GetMetaDate("CreationDate");
            info.ModificationDate = GetMetaDate("ModDate");
            return info;
        }

        private string GetMetaText(string tag)
        {
            // The text comes as UTF-16LE with a closing zero; the first call gives its length in bytes.
            ulong length = FPDF_GetMetaText(document, tag, null, 0);
            byte[] buffer = new byte[length];
            FPDF_GetMetaText(document, tag, buffer, length);
            return Encoding.Unicode.GetString(buffer).TrimEnd('\0');
        }

        private DateTime? GetMetaDate(string tag)
        {
            // PDF dates read "D:YYYYMMDDHHmmSS+HH'mm'", every part after the year optional.
            string text = GetMetaText(tag).Replace("D:", "");
            int digits = 0;
            while (digits < text.Length && digits < 14 && char.IsDigit(text[digits]))
            {
                digits++;
            }
            DateTime date;
            if (digits < 4 || !DateTime.TryParseExact(text.Substring(0, digits) + "0101000000".Substring(digits - 4), "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            {
                return null;
            }
            return date;
        }

        public void Dispose()
        {
            if (document != IntPtr.Zero)
            {
                FPDF_CloseDocument(document);
                document = IntPtr.Zero;
            }
        }

        [DllImport("pdfium")]
        private static extern void FPDF_InitLibrary();
        [DllImport("pdfium")]
        private static extern IntPtr FPDF_LoadDocument([MarshalAs(UnmanagedType.LPStr)] string path, [MarshalAs(UnmanagedType.LPStr)] string password);
        // pdfium's unsigned long is 64 bits on Linux.
        [DllImport("pdfium")]
        private static extern ulong FPDF_GetLastError();
        [DllImport("pdfium")]
        private static extern int FPDF_GetPageCount(IntPtr document);
        [DllImport("pdfium")]
        private static extern IntPtr FPDF_LoadPage(IntPtr document, int index);
        [DllImport("pdfium")]
        private static extern double FPDF_GetPageWidth(IntPtr page);
        [DllImport("pdfium")]
        private static extern double FPDF_GetPageHeight(IntPtr page);
        [DllImport("pdfium")]
        private static extern void FPDF_ClosePage(IntPtr page);
        [DllImport("pdfium")]
        private static extern void FPDF_CloseDocument(IntPtr document);
        [DllImport("pdfium")]
        private static extern IntPtr FPDFBitmap_Create(int width, int height, int alpha);
        [DllImport("pdfium")]
        private static extern void FPDFBitmap_FillRect(IntPtr bitmap, int left, int top, int width, int height, uint color);
        [DllImport("pdfium")]
        private static extern IntPtr FPDFBitmap_GetBuffer(IntPtr bitmap);
        [DllImport("pdfium")]
        private static extern void FPDFBitmap_Destroy(IntPtr bitmap);
        [DllImport("pdfium")]
        private static extern void FPDF_RenderPageBitmap(IntPtr bitmap, IntPtr page, int startX, int startY, int sizeX, int sizeY, int rotate, int flags);
        [DllImport("pdfium")]
        private static extern ulong FPDF_GetMetaText(IntPtr document, [MarshalAs(UnmanagedType.LPStr)] string tag, byte[] buffer, ulong length);
    }
}
