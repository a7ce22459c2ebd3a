/*
 * Runs the port listing (/p d) and the identify jobs through BehindTheLicence.Run and checks the
 * exit code, console, log and trace. Each test describes its bus with Bus, which writes a new file
 * in the test's folder and points DaliInterfaceDevice.BusVariable at it. Dispose clears the
 * variable and removes the folder.
 */
using System;
using System.IO;
using ActivitiesInterface;
using DaliInterface;
using Xunit;

namespace Tests.Cli
{
    /// <summary>
    /// Listing the DALI interface's ports and identifying the device, run as Main runs them,
    /// against the DALI interface stand-in with the control gear each test puts on its bus.
    /// </summary>
    [Collection("Device stand-ins")]
    public class IdentifyTests : IDisposable
    {
        private const string Gtin = "8711500000003";
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "identify" + Guid.NewGuid().ToString("N"));
        private readonly BehindTheLicence _program = new BehindTheLicence();

        public IdentifyTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable(DaliInterfaceDevice.BusVariable, null);
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void ThePortsOfTheDaliInterfacesAreListed()
        {
            // Three interfaces, only COM3 with gear; the listing prints every port, one per line,
            // in bus file order.
            Bus("LCN9600 COM3 " + Gtin + ":1", "LCN9600 COM4", "USB-DALI DALI1");

            Assert.Equal((int)ExitCode.Ok, _program.Run("/p", "d"));
            Assert.Equal(new[] { "COM3", "COM4", "DALI1" }, _program.Console.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));
        }

        [Fact]
        public void IdentifyOnlyFindsTheDeviceAndLogsItsProperties()
        {
            // The bus line gives serial 1001 and device type 6 but no short address; the log
            // reports address 0, which the search assigns.
            Bus("LCN9600 COM3 " + Gtin + ":1001:6");

            // Main refuses the supported-devices file (/so) with identify-only (/dldp).
            Assert.Equal((int)ExitCode.ConflictingArguments, _program.Run("/dldp", "yes", "/i", "d", "/so", "supported.xml"));
            // Without /so, identify-only runs to Complete and logs the GTIN, serial and short
            // address.
            Assert.Equal((int)ExitCode.Complete, _program.Run("/dldp", "yes", "/i", "d"));
            Assert.Contains("Info: GTIN: " + Gtin, _program.Log);
            Assert.Contains("Info: Serial number: 1001", _program.Log);
            Assert.Contains("Info: Short address: 0", _program.Log);
            Assert.EndsWith("Stop ended with success", _program.Trace);
        }

        /// <summary>
        /// An empty gear list gives no device; two gear with the supported GTIN give multiple
        /// devices; one gear whose GTIN is not in supported.xml gives unsupported.
        /// </summary>
        [Theory]
        [InlineData("", "No device found")]
        [InlineData(" " + Gtin + ":1 " + Gtin + ":2", "Multiple devices found")]
        [InlineData(" 8711500000099:1", "Unsupported device")]
        public void IdentificationFailsWithoutExactlyOneSupportedDevice(string gear, string error)
        {
            // The gear text is appended after the port, so the empty case leaves the interface
            // with no gear.
            Bus("LCN9600 COM3" + gear);
            var supported = Path.Combine(_folder, "supported.xml");
            File.WriteAllText(supported, "<SupportedDevices><Device Name=\"Driver\" Gtin=\"" + Gtin + "\" /></SupportedDevices>");
            var feature = Path.Combine(_folder, "feature.xml");
            File.WriteAllText(feature, "<FeatureConfigFileData><DeviceInfo Gtin='" + Gtin + "' /></FeatureConfigFileData>");

            // Main takes the supported-devices file with a feature file, not with identify-only.
            Assert.Equal((int)ExitCode.Error, _program.Run("/s", feature, "/i", "d", "/so", supported));
            // Error lines start with "Error: E" and a code, and end with the message and a period.
            Assert.Contains(_program.Log, line => line.StartsWith("Error: E") && line.EndsWith(error + "."));
            // A failed identification stores no device.
            Assert.Null(_program.Storage.ReadDevice);
            Assert.EndsWith("Stop ended with success", _program.Trace);
        }

        /// <summary>
        /// A new GUID file name per call keeps earlier bus files from being overwritten.
        /// </summary>
        private void Bus(params string[] lines)
        {
            var file = Path.Combine(_folder, Guid.NewGuid().ToString("N"));
            File.WriteAllLines(file, lines);
            Environment.SetEnvironmentVariable(DaliInterfaceDevice.BusVariable, file);
        }
    }
}
