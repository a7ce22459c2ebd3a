/*
 * Runs the schedule job (/f) and the NFC programming job through BehindTheLicence.Run, with a bus
 * holding one addressed gear and a reader on COM5 holding one tag. The constructor writes both
 * device files with Write and points both environment variables at them. Dispose clears both
 * variables and deletes the folder. Write returns the path it wrote, so tests use it to build the
 * command line as well.
 */
using System;
using System.IO;
using System.Xml;
using ActivitiesInterface;
using DaliInterface;
using NfcCommunication;
using NfcReader;
using Xunit;

namespace Tests.Cli
{
    /// <summary>
    /// The command line's schedule and NFC jobs, run as Main runs them, on the DALI interface and
    /// NFC reader stand-ins.
    /// </summary>
    [Collection("Device stand-ins")]
    public class ScheduleAndNfcTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "schedule" + Guid.NewGuid().ToString("N"));
        private readonly BehindTheLicence _program = new BehindTheLicence();

        public ScheduleAndNfcTests()
        {
            Directory.CreateDirectory(_folder);
            // One gear: serial 1, device type 6, already at short address 0.
            Environment.SetEnvironmentVariable(DaliInterfaceDevice.BusVariable, Write("bus", "LCN9600 COM3 8711500000003:1:6:0"));
            // Reader on COM5 with a tag given as GTIN:serial; the export file name below joins
            // these two with an underscore.
            Environment.SetEnvironmentVariable(NfcReaderDevice.TagVariable, Write("tags", "COM5 8711500000010:2001"));
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable(DaliInterfaceDevice.BusVariable, null);
            Environment.SetEnvironmentVariable(NfcReaderDevice.TagVariable, null);
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void AScheduleRunsOnTheBusWithItsOutputOnTheConsole()
        {
            // Schedule lines: a '#' comment, a blank line, and lines of two hex bytes that may be
            // followed by more text; each answer is logged after the whole line's text.
            var schedule = Write("plan.mos", "# all gear to their maximum, then ask", "FF 05", "", "01 A0", "FF 20 twice");

            // With /lu yes, the answers are checked in Always rather than Log.
            Assert.Equal((int)ExitCode.Complete, _program.Run("/f", schedule, "/i", "d", "/lu", "yes"));
            // The line sent to 01 gets the answer 254; the broadcast line gets NoAnswer.
            Assert.Contains("Info: 01 A0: 254", _program.Always);
            Assert.Contains("Info: FF 20 twice: NoAnswer", _program.Always);
        }

        [Theory]
        [InlineData("FF 05", "CD 00")]
        [InlineData("FF 05", "FF")]
        public void AScheduleWithALineDaliDoesNotKnowIsRefused(string first, string second)
        {
            // Both cases put a valid line first and a rejected one second, a byte pair and a lone
            // byte; parsing fails before anything runs, so the exit is ScheduleParsingError.
            Assert.Equal((int)ExitCode.ScheduleParsingError, _program.Run("/f", Write("plan.mos", first, second), "/i", "d"));
            // The error line ends with the text of the rejected line.
            Assert.Contains(_program.Log, line => line.StartsWith("Error: E") && line.EndsWith(second));
            // No RunSchedule activity is traced, so nothing went to the bus.
            Assert.DoesNotContain(" RunSchedule", _program.Trace);
        }

        [Fact]
        public void AnNfcDeviceIsProgrammedAndExportedForEcoFactorylink()
        {
            var feature = Write("feature.xml", "<FeatureConfigFileData><DeviceInfo Gtin='8711500000010' /><Feature FeatureId='Level' Bank='1' Location='3' Value='0102' /></FeatureConfigFileData>");
            var workflow = Write("workflow.csv", "ecofactorylinkoutputlocation = " + _folder);

            // The NFC listing prints the reader's port, then the operating-mode entry.
            Assert.Equal((int)ExitCode.Ok, _program.Run("/p", "s"));
            Assert.Equal("COM5" + Environment.NewLine + "NORVANIXOperatingMode" + Environment.NewLine, _program.Console);

            // The port is given in lower case and still reaches the reader on COM5.
            Assert.Equal((int)ExitCode.Complete, _program.Run("/s", feature, "/i", "s", "/addr", "com5", "/d", workflow));
            using (var nfc = NfcCommunicationFactory.CreateNfcCommunicationModule(true))
            {
                Assert.True(nfc.Connect(NfcCommHandler.ReaderInterface, "COM5"));
                // Bank 1 from location 3 holds the two bytes of the Level value 0102.
                Assert.Equal(new byte[] { 0x01, 0x02 }, nfc.ReadMemory(1, 3, 2));
            }

            var export = new XmlDocument();
            // With ecofactorylinkoutputlocation set in the workflow, the export goes into that
            // folder as GTIN_serial.xml.
            export.Load(Path.Combine(_folder, "8711500000010_2001.xml"));
            Assert.Equal("0102", export.SelectSingleNode("/retrievedData/Features/Level").InnerText);
        }

        /// <summary>
        /// Writes the lines into the test folder and returns the file's path.
        /// </summary>
        private string Write(string name, params string[] lines)
        {
            var path = Path.Combine(_folder, name);
            File.WriteAllLines(path, lines);
            return path;
        }
    }
}
