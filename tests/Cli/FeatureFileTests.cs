/*
 * Runs the feature-file job as Main would get it, through BehindTheLicence.Run, then checks what
 * the run left behind: the gear's memory on the bus, the label CSV, the data-logging XML record
 * and the CityTouch XML. The constructor writes a bus file holding one gear with serial 1001 and a
 * workflow file that turns on DALI verification, and points DaliInterfaceDevice.BusVariable at the
 * bus file. Dispose clears that variable and deletes the folder. Each test calls Run, which writes
 * the feature file for its case. Record then loads the only file in the logs folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using ActivitiesInterface;
using DaliCommunicationModule;
using DaliInterface;
using Xunit;

namespace Tests.Cli
{
    /// <summary>
    /// The command line's main job, run as Main runs it: one DALI device programmed from a feature
    /// file on the DALI interface stand-in, with label data, data logging and CityTouch output.
    /// </summary>
    [Collection("Device stand-ins")]
    public class FeatureFileTests : IDisposable
    {
        private const string Gtin = "8711500000003";
        /// <summary>
        /// xUnit makes a new instance per test, so each test gets its own folder for labels, logs
        /// and output.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "featurefile" + Guid.NewGuid().ToString("N"));
        private readonly BehindTheLicence _program = new BehindTheLicence();

        public FeatureFileTests()
        {
            Directory.CreateDirectory(Path.Combine(_folder, "labels"));
            Directory.CreateDirectory(Path.Combine(_folder, "logs"));
            // One LCN9600 interface on COM3 with one gear given as GTIN:serial; the label file
            // name and the CityTouch serial below come from this line.
            File.WriteAllLines(Path.Combine(_folder, "bus"), new[] { "LCN9600 COM3 " + Gtin + ":1001" });
            Environment.SetEnvironmentVariable(DaliInterfaceDevice.BusVariable, Path.Combine(_folder, "bus"));
            // With verification on, the second failing case, two features at one location, fails
            // at VerifyFeatureData.
            File.WriteAllText(Path.Combine(_folder, "workflow.csv"), "daliverify = true");
        }

        public void Dispose()
        {
            // The variable belongs to the process, so it is cleared before the next test in the
            // collection sets its own.
            Environment.SetEnvironmentVariable(DaliInterfaceDevice.BusVariable, null);
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void TheDeviceGetsTheFeaturesOfTheFile()
        {
            // OutputCurrent writes 02BC at bank 1, location 3, and Lumen writes 0FA0 at bank 2,
            // location 4.
            var exit = Run(Gtin, "<Feature FeatureId='OutputCurrent' Bank='1' Location='3' Value='02BC' /><Feature FeatureId='Lumen' Bank='2' Location='4' Value='0FA0' />");

            Assert.Equal((int)ExitCode.Complete, exit);
            using (var dali = DaliCommunicationFactory.CreateDaliCommHandler())
            {
                Assert.True(dali.Connect("LCN9600", "COM3"));
                // The run leaves the gear without a short address, which is why the reads below go
                // to Broadcast.
                Assert.Empty(dali.FindShortAddresses());
                // Three bytes from location 2 cover the untouched byte before the value, still FF,
                // then 02 and BC at locations 3 and 4.
                Assert.Equal(new byte[] { 0xFF, 0x02, 0xBC }, dali.ReadMemory(DaliCommHandler.Broadcast, 1, 2, 3));
                Assert.Equal(new byte[] { 0x0F, 0xA0 }, dali.ReadMemory(DaliCommHandler.Broadcast, 2, 4, 2));
            }

            var label = File.ReadAllLines(Path.Combine(_folder, "labels", Gtin + "_1001.csv"));
            // The header pairs each column's group with its name, so the two features follow the
            // four device columns in file order.
            Assert.Equal("Device,Name,Device,GTIN,Device,Firmware version,Device,Hardware version,Features,OutputCurrent,Features,Lumen,", label[0]);
            // The third label line ends with the feature values as the file gives them, in the
            // header's column pairs.
            Assert.EndsWith(",,02BC,,0FA0,", label[2]);
            // ConfigurationResult in the single log record reports the result of the whole run.
            Assert.Equal("Success", Record().SelectSingleNode("//ConfigurationResult").InnerText);
            var cityTouch = new XmlDocument();
            cityTouch.Load(Path.Combine(_folder, "citytouch.xml"));
            Assert.Equal("1001", cityTouch.SelectSingleNode("/retrievedData/Device/SerialNumber").InnerText);
        }

        /// <summary>
        /// Case one: the file's GTIN differs from the gear's, so the run stops at
        /// CheckIfFeaturesMatchFile before any logging. Case two: two writes to one location, where
        /// verification fails. Case three: a write to bank 0, which the bus refuses.
        /// </summary>
        [Theory]
        [InlineData("8711500000099", "<Feature FeatureId='A' Bank='1' Location='3' Value='01' />", "CheckIfFeaturesMatchFile", false)]
        [InlineData(Gtin, "<Feature FeatureId='A' Bank='1' Location='3' Value='01' /><Feature FeatureId='B' Bank='1' Location='3' Value='02' />", "VerifyFeatureData", true)]
        [InlineData(Gtin, "<Feature FeatureId='A' Bank='0' Location='3' Value='01' />", "WriteFeatureData", true)]
        public void ARunThatFailsEndsWithAnErrorAndLogsTheFailure(string fileGtin, string features, string failing, bool logged)
        {
            Assert.Equal((int)ExitCode.Error, Run(fileGtin, features));

            // Trace holds lines of the form "<activity> ended with success|failure"; the leading
            // space makes the name match from its start.
            Assert.Contains(" " + failing + " ended with failure", _program.Trace);
            // Stop still runs after a failure and is the last traced activity.
            Assert.EndsWith("Stop ended with success", _program.Trace);
            // The GTIN mismatch case writes no log record, so Record, which needs exactly one
            // file, is only called for the others.
            if (logged)
            {
                Assert.Contains("DataLoggingFail ended with success", _program.Trace);
                Assert.Equal("Failure", Record().SelectSingleNode("//ConfigurationResult").InnerText);
            }
        }

        [Fact]
        public void AGearGoneWhenItsPropertiesAreReadEndsTheRunWithAnError()
        {
            // The stand-in reads its file only when the interface opens, so the gear leaves its short
            // address through the bus as identification reports it found.
            _program.Logged = line =>
            {
                // The handler runs for each log line; on the device-found line it opens its own
                // handler on COM3 and clears short address 0, the address the search gives a lone
                // gear.
                if (line.StartsWith("Info: Device ") && line.EndsWith(" found."))
                {
                    using (var dali = DaliCommunicationFactory.CreateDaliCommHandler())
                    {
                        dali.Connect("LCN9600", "COM3");
                        dali.ResetShortAddress(0);
                    }
                }
            };
            // The run is on another task so that a hang is bounded by the wait below and does not
            // block the test.
            var run = Task.Run(() => Run(Gtin, "<Feature FeatureId='A' Bank='1' Location='3' Value='01' />"));

            // The message names the cause of a timeout: a run that waits for input never ends.
            Assert.True(run.Wait(TimeSpan.FromSeconds(30)), "the run waits for a choice nobody can make");
            Assert.Equal((int)ExitCode.Error, run.Result);
            // The failure comes from reading the properties of a gear that no longer answers at
            // its address.
            Assert.Contains(" GetDeviceProperties ended with failure", _program.Trace);
        }

        /// <summary>
        /// Builds a feature file of a DeviceInfo with the given GTIN followed by the given Feature
        /// elements, runs the full command line and returns the exit code.
        /// </summary>
        private int Run(string gtin, string features)
        {
            var feature = Path.Combine(_folder, "feature.xml");
            File.WriteAllText(feature, "<FeatureConfigFileData><DeviceInfo DeviceName='Driver' DeviceVersion='1.0' Gtin='" + gtin + "' />" + features + "</FeatureConfigFileData>");
            // Main refuses /dll or /l alone with /s (4) but takes both: its pair check throws on /s's
            // second discouraged partner and logs it. No line without /s reaches data logging or CityTouch.
            return _program.Run("/s", feature, "/i", "d", "/d", Path.Combine(_folder, "workflow.csv"), "/w", Path.Combine(_folder, "labels"),
                "/dll", Path.Combine(_folder, "logs"), "/l", Path.Combine(_folder, "citytouch.xml"));
        }

        /// <summary>
        /// Single throws when the run wrote no record or more than one.
        /// </summary>
        private XmlDocument Record()
        {
            var record = new XmlDocument();
            record.Load(Directory.GetFiles(Path.Combine(_folder, "logs")).Single());
            return record;
        }
    }
}
