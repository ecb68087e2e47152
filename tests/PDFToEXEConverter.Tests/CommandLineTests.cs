/*
 * Runs the built program under mono with the /cmd switch as a child process. HOME and TMPDIR point
 * at a fresh test folder, so settings and temporary projects land there. The test checks the exit
 * code, standard output, each error line on standard error, and the projects the run left behind.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

namespace PDFToEXEConverter.Tests
{
    public class CommandLineTests
    {
        private static int Run(string home, string args, out string output, out string errors)
        {
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(TestEnv.ProgramDir, "PDFToEXEConverter.exe") + "\" " + args);
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;
            // TMPDIR set to the test folder makes the prepared projects appear under it, where the
            // csproj count below finds them.
            psi.EnvironmentVariables["HOME"] = home;
            psi.EnvironmentVariables["TMPDIR"] = home;
            // With these unset, mono derives its config and data folders from HOME, so no user
            // settings reach the run.
            psi.EnvironmentVariables.Remove("XDG_CONFIG_HOME");
            psi.EnvironmentVariables.Remove("XDG_DATA_HOME");
            Process p = Process.Start(psi);
            string err = null;
            p.ErrorDataReceived += (s, e) => { if (e.Data != null) err += e.Data + "\n"; };
            p.BeginErrorReadLine();
            output = p.StandardOutput.ReadToEnd();
            // The timed wait fails the test after five minutes instead of hanging; the untimed
            // wait then lets the asynchronous stderr handler finish before err is read.
            Assert.True(p.WaitForExit(300000));
            p.WaitForExit();
            // err starts null and += on null still builds a string, so a run with no error lines
            // gives "".
            errors = err ?? "";
            return p.ExitCode;
        }

        [Fact]
        public void CmdConvertsFilesAndFoldersAndReportsEachFailure()
        {
            string dir = TestEnv.NewFolder();
            string a = TestEnv.MakePdf(Path.Combine(dir, "a.pdf"), 1, "A");
            string folder = Path.Combine(dir, "folder");
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            string b = TestEnv.MakePdf(Path.Combine(folder, "b.pdf"), 1, "B");
            string c = TestEnv.MakePdf(Path.Combine(folder, "sub", "c.pdf"), 1, "C");
            string output, errors;

            int code = Run(dir, "/cmd \"" + a + "\" \"" + folder + "\"", out output, out errors);

            // Exit code 1 marks failed documents. The folder is searched recursively, so sub/c.pdf
            // counts too: three error lines and three myProject.csproj files.
            Assert.Equal(1, code);
            Assert.DoesNotContain("Subdirectories", output);
            foreach (string pdf in new string[] { a, b, c })
            {
                Assert.Contains("Error could not Convert to EXE Document : " + pdf, errors);
            }
            Assert.Equal(3, Directory.GetFiles(dir, "myProject.csproj", SearchOption.AllDirectories).Length);

            code = Run(dir, "/cmd", out output, out errors);

            // With no documents the run prints the prompt and still exits 0.
            Assert.Equal(0, code);
            Assert.Equal("Please add a Document first !", output.Trim());
            Directory.Delete(dir, true);
        }
    }
}
