using System.Diagnostics;
using System.IO;
using ActivitiesInterface;
using Xunit;

namespace Tests.Cli
{
    /// <summary>
    /// The command-line program started as its user starts it.
    /// </summary>
    public class ProgramRunTests
    {
        /// <summary>
        /// A discouraged pair of options stops the program before the licence check; the pairs are
        /// found among the argument classes of the program's own assemblies.
        /// </summary>
        [Theory]
        [InlineData("/s {0} /i d", ExitCode.AllFeaturesUnlicensed)]
        [InlineData("/il d /f {0}", ExitCode.ConflictingArguments)]
        public void AWellFormedCommandLineEndsAtTheLicenceRefusal(string arguments, ExitCode exitCode)
        {
            var feature = Path.GetTempFileName();
            var start = new ProcessStartInfo("mono", "MultiOneWorkflow.exe " + string.Format(arguments, feature))
            {
                WorkingDirectory = Path.GetDirectoryName(typeof(ProgramRunTests).Assembly.Location),
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };

            using (var program = Process.Start(start))
            {
                var output = program.StandardOutput.ReadToEnd();
                program.WaitForExit();

                Assert.Equal((int)exitCode, program.ExitCode);
                Assert.Equal(exitCode == ExitCode.AllFeaturesUnlicensed, output.Contains("Workflow Type:") && output.Contains("Fatal: "));
            }

            File.Delete(feature);
        }
    }
}
