using System.Collections.Generic;

namespace PDFToEXEConverter
{
    public class PDFImageExtractor
    {
        public List<string> ExtractedFilepaths = new List<string>();
        public Dictionary<string, string> dictMetadata = new Dictionary<string, string>();

        public void ExtractImages(string filepath, string password, string outputfolder)
        {
        }
    }
}
