/*
 * Helpers shared by the window tests: they copy the files the program expects beside its
 * executable, start frmMain in command-line mode with given arguments, capture console output,
 * make temp folders and write small PDFs. Test parallelization is turned off for the assembly
 * because the tests share static state such as Settings, Console.Out, PATH and
 * Application.OpenForms.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PDFToEXEConverter.Tests
{
    /// <summary>
    /// Starts the main window as Program does, with messages on the console, and makes input files.
    /// </summary>
    public static class TestEnv
    {
        /// <summary>
        /// Walks five levels up from the test output folder to the built program's output under
        /// src.
        /// </summary>
        public static readonly string ProgramDir = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../src/bin/Debug/net48"));

        /// <summary>
        /// Set once the copying has run, so later StartMain calls in the same process skip it.
        /// </summary>
        private static bool shipped = false;

        // In the test host Application.StartupPath is the host's folder, so the files the program
        // ships beside itself are put there.
        public static void ShipFiles()
        {
            if (shipped) return;
            shipped = true;
            // Copies overwrite, so the latest build's files are always used.
            foreach (string name in new string[] { "pk.dat", "VideoOptions.xml", "Language.de.txt", "app-admin.manifest" })
            {
                File.Copy(Path.Combine(ProgramDir, name), Path.Combine(Application.StartupPath, name), true);
            }
            foreach (string name in new string[] { "ffmpeg.exe", "ffmpeg64.exe" })
            {
                // ln fails when the link already exists, so links are only made when missing; both
                // names point at the system ffmpeg.
                if (!File.Exists(Path.Combine(Application.StartupPath, name)))
                {
                    Process.Start("ln", "-s /usr/bin/ffmpeg \"" + Path.Combine(Application.StartupPath, name) + "\"").WaitForExit();
                }
            }
        }

        public static frmMain StartMain(params string[] args)
        {
            ShipFiles();
            // Set before frmMain is constructed so the window reads them as it starts; args take
            // the same form as the program's command line.
            Module.IsCommandLine = true;
            Module.args = args;
            frmMain frm = new frmMain();
            // Show is not modal, so the test keeps control and drives the window directly.
            frm.Show();
            return frm;
        }

        // Centre of the drawn dark pixels, as a column and row of the image's thirds.
        public static Point DrawnThird(Bitmap bmp)
        {
            long x = 0, y = 0, n = 0;
            for (int i = 0; i < bmp.Width; i++)
            {
                for (int j = 0; j < bmp.Height; j++)
                {
                    Color c = bmp.GetPixel(i, j);
                    // Counts pixels that are mostly opaque and have any channel below 128; if none
                    // qualify, n is 0 and the long division throws DivideByZeroException.
                    if (c.A > 128 && (c.R < 128 || c.G < 128 || c.B < 128))
                    {
                        x += i;
                        y += j;
                        n++;
                    }
                }
            }
            // The mean pixel is scaled to 0–2: a mean x of 250 in a 300-wide image gives 250 × 3 /
            // 300 = 2.
            return new Point((int)(x / n) * 3 / bmp.Width, (int)(y / n) * 3 / bmp.Height);
        }

        public static string NewFolder()
        {
            // The "N" format gives 32 hex digits without dashes, so each call gets a distinct
            // folder.
            string dir = Path.Combine(Path.GetTempPath(), "pdf2exe-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static string Console(Action action)
        {
            // Console.Out is swapped for a StringWriter and restored in finally, so output goes
            // back to the real console even if the action throws.
            TextWriter old = System.Console.Out;
            StringWriter sw = new StringWriter();
            System.Console.SetOut(sw);
            try
            {
                action();
            }
            finally
            {
                System.Console.SetOut(old);
            }
            return sw.ToString();
        }

        /// <summary>
        /// Writes a PDF whose pages show "Page N" and whose information has a Title and an Author.
        /// </summary>
        public static string MakePdf(string path, int pages, string title)
        {
            List<string> objs = new List<string>();
            // Objects are numbered by list position + 1: 1 catalog, 2 page tree, 3 font, then each
            // page at 4 + 2p with its content stream at 5 + 2p, and the information dictionary
            // last.
            objs.Add("<< /Type /Catalog /Pages 2 0 R >>");
            string kids = "";
            for (int p = 0; p < pages; p++)
            {
                kids += (4 + p * 2) + " 0 R ";
            }
            objs.Add("<< /Type /Pages /Kids [" + kids + "] /Count " + pages + " >>");
            objs.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>");
            for (int p = 0; p < pages; p++)
            {
                string text = "BT /F1 48 Tf 100 600 Td (Page " + (p + 1) + ") Tj ET";
                objs.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + p * 2) + " 0 R >>");
                // The text is pure ASCII, so its character count equals the byte length that
                // /Length must state.
                objs.Add("<< /Length " + text.Length + " >>\nstream\n" + text + "\nendstream");
            }
            objs.Add("<< /Title (" + title + ") /Author (Test Author) >>");

            StringBuilder sb = new StringBuilder("%PDF-1.4\n");
            List<int> offsets = new List<int>();
            for (int i = 0; i < objs.Count; i++)
            {
                // Each offset is recorded before its object is appended, so it points at that
                // object's "N 0 obj" line.
                offsets.Add(sb.Length);
                sb.Append((i + 1) + " 0 obj\n" + objs[i] + "\nendobj\n");
            }
            int xref = sb.Length;
            // The xref starts with the free entry for object 0, so it lists objects.Count + 1
            // entries in 10-digit offset lines.
            sb.Append("xref\n0 " + (objs.Count + 1) + "\n0000000000 65535 f \n");
            foreach (int o in offsets)
            {
                sb.Append(o.ToString("D10") + " 00000 n \n");
            }
            // The information dictionary is the last object, so its number equals objs.Count: with
            // one page, objects 1–5 give /Info 5 0 R and /Size 6.
            sb.Append("trailer\n<< /Size " + (objs.Count + 1) + " /Root 1 0 R /Info " + objs.Count + " 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            File.WriteAllText(path, sb.ToString(), Encoding.ASCII);
            return path;
        }
    }
}
