using System;
using System.IO;
using System.Linq;
using ActivitiesExecutor;
using ActivitiesInterface;
using CommLayerInterface;
using DaliCommunicationModule;
using NfcCommunication;
using WorkflowActivities.Storage;
using WorkflowDataHandler;
using Xunit;

namespace Tests.Gui
{
    /// <summary>
    /// The desktop program's workflows run through the engine on the DALI interface, NFC reader
    /// and label printer stand-ins (the printer's queue as stubs/Printing/setup makes it), the
    /// test answering the pages.
    /// </summary>
    [Collection("Device stand-ins")]
    public class StationTests : IDisposable
    {
        private const string Gtin = "8711500000003";
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "station" + Guid.NewGuid().ToString("N"));

        public StationTests()
        {
            Directory.CreateDirectory(_folder);
            Write("feature.xml", "<FeatureConfigFileData><Feature FeatureId='Level' Bank='1' Location='3' Value='0102' /></FeatureConfigFileData>");
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("DALI_INTERFACE_BUS", null);
            Environment.SetEnvironmentVariable("NFC_READER_TAG", null);
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// The wired flow keeps its batch steps for the mode its hidden constant aw(3) names; with
        /// the stand-in that decodes nothing, that is the mode numbered 3.
        /// </summary>
        [Fact]
        public void AWiredDaliStationProgramsABatchOfTwoDevices()
        {
            var station = DaliStation((DeviceConfigurationMode)ActivityParameterSource.aw(3));
            Bus("first", Gtin + ":1");
            station.Start();

            station.Answer(Step.EnterBatchSize, UserAction.Ok, storage => storage.BatchSize = 2);
            station.Answer(Step.WaitForConnectedDevice, UserAction.Ok, storage => storage.DeviceConnected = true);
            station.Answer(Step.DoneAndConnectNextDevice, UserAction.Ok, storage => Bus("second", Gtin + ":2"));
            station.Answer(Step.FinishBatch, UserAction.Ok);
            station.WaitFor(Step.EnterBatchSize);
            station.Shutdown();

            Assert.Equal(ExecutionDone.Stop, station.Reason);
            Assert.Equal(2, Count(station.Trace, "WriteFeatureData ended with success"));
            Assert.Contains("FinishBatch started", station.Trace);
            foreach (var bus in new[] { "first", "second" })
            {
                Environment.SetEnvironmentVariable("DALI_INTERFACE_BUS", Path.Combine(_folder, bus));
                using (var dali = DaliCommunicationFactory.CreateDaliCommHandler())
                {
                    Assert.True(dali.Connect("LCN9600", "COM3"));
                    Assert.Equal(new byte[] { 0x01, 0x02 }, dali.ReadMemory(DaliCommHandler.Broadcast, 1, 3, 2));
                }
            }
        }

        [Fact]
        public void AnNfcStationProgramsTheDeviceInTheReadersField()
        {
            Environment.SetEnvironmentVariable("NFC_READER_TAG", Write("tags", "COM5 " + Gtin + ":7"));
            var station = new Station(CommType.Nfc, DeviceConfigurationMode.Normal);
            station.Storage.SelectedInterface = "NFC reader";
            station.Storage.SelectedPort = "COM5";
            station.Storage.FileLocation = Path.Combine(_folder, "feature.xml");
            station.Storage.LabelPrintingEnablePrinter = true;
            station.Storage.LabelPrintingSelectedPrinter = "ZDesigner-GX430t";
            station.Storage.LabelPrintingPrintDeviceUniqueId = true;
            station.Storage.LabelPrintingPrintQrCode = true;
            var printed = new FileInfo("/tmp/label-printer/ZDesigner-GX430t.out");
            var before = printed.Exists ? printed.LastWriteTimeUtc : DateTime.MinValue;
            station.Start();

            station.Answer(Step.WaitForDevicePresent, UserAction.Ok);
            station.Answer(Step.DoneAndWaitForDeviceLeave, UserAction.Ok);
            station.WaitFor(Step.WaitForDevicePresent);
            station.Shutdown();

            Assert.Contains("UniqueIdCheck ended with success", station.Trace);
            Assert.Contains("Printing ended with success", station.Trace);
            printed.Refresh();
            Assert.True(printed.LastWriteTimeUtc > before, "the label printer's stand-in recorded no job");
            using (var nfc = NfcCommunicationFactory.CreateNfcCommunicationModule(true))
            {
                Assert.True(nfc.Connect("NFC reader", "COM5"));
                Assert.Equal(new byte[] { 0x01, 0x02 }, nfc.ReadMemory(1, 3, 2));
            }
        }

        [Fact]
        public void TheFeatureFileIsSelectedAndTheMachineWithoutInterfaceChecksTheSystemOnly()
        {
            var selection = DaliStation(DeviceConfigurationMode.DaliDeviceConfiguration);
            selection.Start(ExecutionDone.Traceability);
            selection.WaitUntilDone();
            Assert.Equal("Level", selection.Storage.FeatureConfigFileData.Features.Single().FeatureId);
            Assert.Contains("SelectFeatureFile ended with success", selection.Trace);

            var noInterface = new Station(CommType.None, DeviceConfigurationMode.Normal);
            noInterface.Start();
            noInterface.WaitUntilDone();
            Assert.Equal(new[] { "PrepareSystem started", "PrepareSystem ended with success", "Stop started", "Stop ended with success" },
                noInterface.Trace.Split(new[] { Environment.NewLine }, StringSplitOptions.None).Select(line => string.Join(" ", line.Split(' ').Skip(2))));
        }

        [Fact]
        public void SkippingGoesToTheNextDeviceAndCancellingBackToTheFile()
        {
            var station = DaliStation((DeviceConfigurationMode)ActivityParameterSource.aw(3));
            Bus("first", Gtin + ":1");
            station.Storage.LabelPrintingEnablePrinter = true;
            station.Storage.LabelPrintingSelectedPrinter = "no such printer";
            station.Start();

            station.Answer(Step.PrinterError, UserAction.Skip);
            station.Answer(Step.WaitForConnectedDevice, UserAction.Exit);
            station.Answer(Step.PrinterError, UserAction.Exit);
            station.WaitFor(Step.PrinterError);
            station.Shutdown();

            Assert.True(1 == Count(station.Trace, "DataLoggingWaitForDevice started"), station.Trace);
            Assert.True(3 == Count(station.Trace, "OpenFile started"), station.Trace);
            Assert.DoesNotContain("IdentifyDevice", station.Trace);
        }

        private Station DaliStation(DeviceConfigurationMode mode)
        {
            var station = new Station(CommType.Dali, mode);
            station.Storage.SelectedInterface = "LCN9600";
            station.Storage.SelectedPort = "COM3";
            station.Storage.FileLocation = Path.Combine(_folder, "feature.xml");
            return station;
        }

        private void Bus(string name, string gear)
        {
            Environment.SetEnvironmentVariable("DALI_INTERFACE_BUS", Write(name, "LCN9600 COM3 " + gear));
        }

        private string Write(string name, params string[] lines)
        {
            var path = Path.Combine(_folder, name);
            File.WriteAllLines(path, lines);
            return path;
        }

        private static int Count(string trace, string line)
        {
            return trace.Split(new[] { Environment.NewLine }, StringSplitOptions.None).Count(l => l.EndsWith(" " + line));
        }
    }
}
