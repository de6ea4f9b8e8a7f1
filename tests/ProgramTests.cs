/*
 * Runs the built program as a separate dotnet process and checks its effect on files and its
 * console output. One test puts five empty .cab files with a fixed timestamp in a new temp folder
 * and passes the folder in quotes. It then expects each timestamp ten minutes later, five success
 * lines and an error line for MStudioError.cab, which it never creates. The other test expects
 * only an error message when no argument is given.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace NationalInstruments.Utilities.TouchHelpFiles.Tests
{
    public class ProgramTests
    {
        // Starts the built program with dotnet, as the batch build does, and returns its exit code and output.
        private static (int ExitCode, string Output) Run(params string[] args)
        {
            var startInfo = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
            startInfo.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "TouchHelpFiles.dll"));
            foreach (var arg in args)
            {
                startInfo.ArgumentList.Add(arg);
            }

            using (var process = Process.Start(startInfo))
            {
                // Output is read to the end before waiting, so a full output pipe cannot block the
                // child while the test waits for it.
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return (process.ExitCode, output);
            }
        }

        [Fact]
        public void TouchesEachArchiveTenMinutesForwardAndReportsTheMissingOne()
        {
            var folder = Directory.CreateTempSubdirectory().FullName;
            string[] present = { "Boilerplate.cab", "Deployment.cab", "DevelopingMStudio.cab", "Main.cab", "NINETMain.cab" };
            // A fixed stamp allows an exact check: 03:04:05 should become 03:14:05.
            var stamp = new DateTime(2020, 1, 2, 3, 4, 5);
            foreach (var name in present)
            {
                var path = Path.Combine(folder, name);
                File.WriteAllText(path, "");
                File.SetLastWriteTime(path, stamp);
            }

            // ArgumentList escapes each entry, so the quote characters reach the program as part
            // of the path.
            var (exitCode, output) = Run("\"" + folder + "\"");

            Assert.Equal(0, exitCode);
            foreach (var name in present)
            {
                Assert.Equal(stamp.AddMinutes(10), File.GetLastWriteTime(Path.Combine(folder, name)));
            }

            var lines = output.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(5, lines.Count(line => line.EndsWith("... Successful")));
            Assert.Contains(lines, line => line.Contains("MStudioError.cab\"... Error: "));
            Directory.Delete(folder, true);
        }

        [Fact]
        public void WithoutArgumentPrintsErrorOnly()
        {
            var (exitCode, output) = Run();

            // A missing argument still gives exit code 0.
            Assert.Equal(0, exitCode);
            Assert.Equal("Error: No arguments supplied" + Environment.NewLine, output);
        }
    }
}
