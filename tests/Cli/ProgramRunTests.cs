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
        [Fact]
        public void AWellFormedCommandLineEndsAtTheLicenceRefusal()
        {
            var feature = Path.GetTempFileName();
            var start = new ProcessStartInfo("mono", $"MultiOneWorkflow.exe /s {feature} /i d")
            {
                WorkingDirectory = Path.GetDirectoryName(typeof(ProgramRunTests).Assembly.Location),
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };

            using (var program = Process.Start(start))
            {
                var output = program.StandardOutput.ReadToEnd();
                program.WaitForExit();

                Assert.Equal((int)ExitCode.AllFeaturesUnlicensed, program.ExitCode);
                Assert.Contains("Workflow Type:", output);
                Assert.Contains("Fatal: ", output);
            }

            File.Delete(feature);
        }
    }
}
