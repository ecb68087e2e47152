/*
 * Exercises two helpers against real inputs: importing a list of paths from a spreadsheet, and
 * sending a document by mail. Each test gets its own scratch folder when its fields are
 * initialized, and Dispose removes that folder with everything under it. The constructor sets the
 * module's command-line flag and resets the saved settings, so no earlier test's choices carry
 * over. The spreadsheet test builds a minimal workbook by hand with the zip library. The mail
 * tests either run a small SMTP responder on a background thread or redirect the error console to
 * capture the failure text.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Ionic.Zip;
using PDFToEXEConverter.Properties;
using Xunit;

namespace PDFToEXEConverter.Tests
{
    public class ImportAndMailTests : IDisposable
    {
        /// <summary>
        /// Set only when a test opens the main window, so Dispose can tell whether there is a
        /// window to close.
        /// </summary>
        private frmMain frm;
        private string dir = TestEnv.NewFolder();

        public ImportAndMailTests()
        {
            Module.IsCommandLine = true;
            Settings.Default.Reset();
        }

        public void Dispose()
        {
            if (frm != null && !frm.IsDisposed)
            {
                frm.Dispose();
            }
            // The delete is recursive because tests create subfolders and files inside the scratch
            // folder, and it runs only after the window is disposed.
            Directory.Delete(dir, true);
        }

        // A workbook whose first sheet holds the given lines in column A.
        private string Workbook(params string[] lines)
        {
            string rows = "";
            for (int i = 0; i < lines.Length; i++)
            {
                // Each line becomes an inline string cell, so no shared-strings part is needed.
                // Rows are numbered from 1, so the third line goes to row 3, cell A3.
                rows += "<row r=\"" + (i + 1) + "\"><c r=\"A" + (i + 1) + "\" t=\"inlineStr\"><is><t>" + lines[i] + "</t></is></c></row>";
            }
            // The file name is always the same, so calling Workbook twice in one test overwrites
            // the earlier list.
            string path = Path.Combine(dir, "list.xlsx");
            using (ZipFile zip = new ZipFile())
            {
                // These five parts make up the minimal package: content types, the root
                // relationship to the workbook, the workbook with a single sheet, its relationship
                // to the sheet, and the sheet XML that carries the rows.
                zip.AddEntry("[Content_Types].xml", "<?xml version=\"1.0\"?><Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/><Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/></Types>");
                zip.AddEntry("_rels/.rels", "<?xml version=\"1.0\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
                zip.AddEntry("xl/workbook.xml", "<?xml version=\"1.0\"?><workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"><sheets><sheet name=\"Sheet1\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>");
                zip.AddEntry("xl/_rels/workbook.xml.rels", "<?xml version=\"1.0\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>");
                zip.AddEntry("xl/worksheets/sheet1.xml", "<?xml version=\"1.0\"?><worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>" + rows + "</sheetData></worksheet>");
                zip.Save(path);
            }
            return path;
        }

        [Fact]
        public void ExcelListAddsFilesAndFoldersAndIsRecorded()
        {
            string a = TestEnv.MakePdf(Path.Combine(dir, "a.pdf"), 1, "A");
            string b = TestEnv.MakePdf(Path.Combine(dir, "b.pdf"), 1, "B");
            string folder = Path.Combine(dir, "folder");
            Directory.CreateDirectory(folder);
            string c = TestEnv.MakePdf(Path.Combine(folder, "c.pdf"), 1, "C");
            // Four entries: two files, a folder holding one more file, and text that is neither,
            // which the import must skip.
            string list = Workbook(a, b, folder, "neither a file nor a folder");
            frm = TestEnv.StartMain();

            new ExcelImporter().ImportListExcel(list);

            // Three rows, with the file found inside the folder listed last.
            Assert.Equal(3, frm.dt.Rows.Count);
            Assert.Equal(c, frm.dt.Rows[2]["fullfilepath"]);
            // The imported list is remembered as the first recent-import entry.
            Assert.Equal(list, frm.recentImportListsToolStripMenuItem.DropDownItems[0].Text);
            // Clicking the entry imports the same list again. Rows are appended rather than
            // deduplicated, so the count goes from 3 to 6.
            frm.recentImportListsToolStripMenuItem.DropDownItems[0].PerformClick();
            Assert.Equal(6, frm.dt.Rows.Count);
        }

        [Fact]
        public void MailReachesTheSmtpServerOfTheConfig()
        {
            string attachment = TestEnv.MakePdf(Path.Combine(dir, "show.pdf"), 1, "A");
            // The listener must be running before the send, or the connection is refused. The
            // message arrives here only if the mail settings point at this loopback port.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 2526);
            listener.Start();
            string received = "";
            // Acts as a minimal SMTP server. It greets with 220, answers each command with 250,
            // collects message lines after DATA until a lone dot, and closes after QUIT.
            Thread server = new Thread(delegate()
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    StreamReader reader = new StreamReader(client.GetStream());
                    StreamWriter writer = new StreamWriter(client.GetStream());
                    writer.AutoFlush = true;
                    // In SMTP the server speaks first, so the greeting goes out before anything is
                    // read.
                    writer.Write("220 test\r\n");
                    bool data = false;
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        if (data)
                        {
                            if (line == ".")
                            {
                                data = false;
                                writer.Write("250 OK\r\n");
                            }
                            else
                            {
                                // received is written only on this thread and read after Join,
                                // which is why the asserts come after the wait.
                                received += line + "\n";
                            }
                        }
                        else if (line.StartsWith("DATA"))
                        {
                            data = true;
                            writer.Write("354 go\r\n");
                        }
                        else if (line.StartsWith("QUIT"))
                        {
                            writer.Write("221 bye\r\n");
                            break;
                        }
                        else
                        {
                            writer.Write("250 OK\r\n");
                        }
                    }
                }
            });
            server.Start();

            MailMessage.SendEmailMessage(attachment, "from@example.com", "to@example.com", "Hello there", "The slideshow");
            // The wait is capped at ten seconds so a client that never sends QUIT cannot hang the
            // test. Stopping the listener then frees the port.
            server.Join(10000);
            listener.Stop();

            Assert.Contains("From: from@example.com", received);
            Assert.Contains("To: to@example.com", received);
            Assert.Contains("Subject: The slideshow", received);
            Assert.Contains("Hello there", received);
            // The attachment's file name appears in the header of its MIME part.
            Assert.Contains("name=show.pdf", received);
        }

        [Fact]
        public void MailFailureIsShownAndTheProgramGoesOn()
        {
            // An empty attachment path makes the send fail. The test passes only if the error text
            // reaches the error console and no exception escapes the call.
            StringWriter err = new StringWriter();
            TextWriter old = Console.Error;
            Console.SetError(err);
            try
            {
                MailMessage.SendEmailMessage("", "from@example.com", "to@example.com", "Hello", "Subject");
            }
            finally
            {
                // Restoring the stream in finally keeps later tests writing to the real error
                // console even if the call throws.
                Console.SetError(old);
            }

            Assert.Contains("Error could not send E-mail", err.ToString());
        }
    }
}
