using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace NationalInstruments.Utilities.TouchHelpFiles
{
    [SuppressMessage("Microsoft.Design", "CA1020:AvoidNamespacesWithFewTypes", Justification = "This is just a console app.")]
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This is just a console app.")]
    internal class Program
    {
        private static void Main(string[] args)
        {
            // Validate command line arguments
            if (args.Length == 0)
            {
                // Returns without touching anything; the exit code stays zero.
                Console.WriteLine("Error: No arguments supplied");
                return;
            }

            // Trim double quotes from the path
            // The batch build may append double quotes to the path
            // Only quote characters at either end are removed; an empty result makes every path
            // relative to the working folder.
            string buildFolder = args[0].Trim('\"');

            // Develop the path to each file, touch it, and write to the console
            string[] fileNames =
            {
                "Boilerplate.cab", // Licensing trial
                "Deployment.cab", // LV Deployment
                "DevelopingMStudio.cab", // MStudio Developer
                "Main.cab", // LabVIEW folder
                "MStudioError.cab", // MStudio error dialog
                "NINETMain.cab" // NINETMain folder
            };

            // Suppress "Warning CA1062: In externally visible method 'Program.Main(string[] args)', validate parameter 'args[0]' is non-null before using it."
            Debug.Assert(buildFolder != null, "buildFolder != null");
            foreach (var filename in fileNames)
            {
                // Each file is handled on its own, so a missing or locked archive is reported and
                // the remaining files are still touched.
                try
                {
                    // Touch the file
                    var path = Path.Combine(buildFolder, filename);
                    // Write leaves the line open so the result prints after the path.
                    Console.Write("Touching file \"{0}\"... ", path);
                    // Reads the current stamp and adds ten minutes to it, so repeated runs keep
                    // pushing the time further forward rather than resetting it to the present.
                    var writeTime = File.GetLastWriteTime(path);
                    File.SetLastWriteTime(path, writeTime.AddMinutes(10));
                    Console.WriteLine("Successful");
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Error: {0}", ex.Message);
                }
            }
        }
    }
}
