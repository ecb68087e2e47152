/*
 * Renders every page of a PDF through PdfiumViewer to an image file and collects the document's
 * non-empty metadata. The saved settings pick the image format, the resolution and any fixed width
 * or height. An empty output folder means Module.TempFolder. Both public collections accumulate
 * across calls and are never cleared here, and ExtractedFilepaths lists the pages in page order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using PdfiumViewer;

namespace PDFToEXEConverter
{
    public class PDFImageExtractor
    {
        public List<string> ExtractedFilepaths = new List<string>();
        public Dictionary<string, string> dictMetadata = new Dictionary<string, string>();

        public void ExtractImages(string filepath, string password, string outputfolder)
        {
            if (outputfolder == string.Empty)
            {
                // Reading TempFolder creates the working folder if none exists yet.
                outputfolder = Module.TempFolder;
            }
            Properties.Settings settings = Properties.Settings.Default;
            // Any value other than exactly "JPG" gives PNG.
            bool jpg = settings.ImageFormat == "JPG";
            int dpi = settings.ImageDPI;

            using (PdfDocument doc = PdfDocument.Load(filepath, password))
            {
                PdfInformation info = doc.GetInformation();
                AddMetadata("Title", info.Title);
                AddMetadata("Author", info.Author);
                AddMetadata("Subject", info.Subject);
                AddMetadata("Keywords", info.Keywords);
                AddMetadata("Creator", info.Creator);
                AddMetadata("Producer", info.Producer);
                if (info.CreationDate.HasValue)
                {
                    // Dates use a 24-hour clock with a fixed pattern, so their form does not
                    // depend on the locale.
                    AddMetadata("CreationDate", info.CreationDate.Value.ToString("yyyy-MM-dd HH:mm:ss"));
                }
                if (info.ModificationDate.HasValue)
                {
                    AddMetadata("ModificationDate", info.ModificationDate.Value.ToString("yyyy-MM-dd HH:mm:ss"));
                }

                for (int i = 0; i < doc.PageCount; i++)
                {
                    // Page sizes are in points, 72 to the inch. A fixed side alone keeps the proportions.
                    double width = doc.PageSizes[i].Width * dpi / 72.0;
                    double height = doc.PageSizes[i].Height * dpi / 72.0;
                    if (settings.ImageWidth)
                    {
                        if (!settings.ImageHeight)
                        {
                            height = height * settings.ImageWidthValue / width;
                        }
                        // When both sides are fixed, each takes its set value and the page is
                        // stretched to that box.
                        width = settings.ImageWidthValue;
                    }
                    if (settings.ImageHeight)
                    {
                        if (!settings.ImageWidth)
                        {
                            width = width * settings.ImageHeightValue / height;
                        }
                        height = settings.ImageHeightValue;
                    }

                    // The four-digit page numbers, such as page0001.png, keep name order equal to
                    // page order up to 9999 pages.
                    string imagefile = Path.Combine(outputfolder, "page" + (i + 1).ToString("D4") + (jpg ? ".jpg" : ".png"));
                    // The size is rounded to whole pixels; false renders for the screen rather
                    // than for printing.
                    using (Image image = doc.Render(i, (int)Math.Round(width), (int)Math.Round(height), dpi, dpi, false))
                    {
                        image.Save(imagefile, jpg ? ImageFormat.Jpeg : ImageFormat.Png);
                    }
                    ExtractedFilepaths.Add(imagefile);
                }
            }
        }

        /// <summary>
        /// Null and empty values are skipped, and a repeated name keeps the last value.
        /// </summary>
        private void AddMetadata(string name, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                dictMetadata[name] = value;
            }
        }
    }
}
