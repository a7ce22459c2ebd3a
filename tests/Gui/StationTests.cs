/*
 * Runs the desktop program's workflows end to end through Station. Each test points environment
 * variables at files in a per-test temporary folder that describe the DALI bus or the NFC tag. It
 * then starts the workflow, answers its pages and shuts it down, and finally checks the executor's
 * trace and the data the devices hold. The environment variables are process-wide, so the class
 * sits in a named xUnit collection and does not run in parallel with the other classes in it;
 * Dispose clears the variables afterwards.
 */
using System;
using System.IO;
using System.Linq;
using ActivitiesExecutor;
using ActivitiesInterface;
using CommLayerInterface;
using DaliCommunicationModule;
using DaliInterface;
using MultiOneWorkflowGUI.Models;
using NfcCommunication;
using NfcReader;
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
        /// <summary>
        /// Every device line on the bus and tag files starts with this prefix, followed by a colon
        /// and a number that differs from device to device.
        /// </summary>
        private const string Gtin = "8711500000003";
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "station" + Guid.NewGuid().ToString("N"));

        public StationTests()
        {
            Directory.CreateDirectory(_folder);
            // Asks the workflow to write the bytes 01 02 at location 3 of bank 1, which the tests
            // later read back with ReadMemory(..., 1, 3, 2).
            Write("feature.xml", "<FeatureConfigFileData><Feature FeatureId='Level' Bank='1' Location='3' Value='0102' /></FeatureConfigFileData>");
        }

        public void Dispose()
        {
            // Clears the variables so a later test does not find them pointing into the folder
            // deleted on the next line.
            Environment.SetEnvironmentVariable(DaliInterfaceDevice.BusVariable, null);
            Environment.SetEnvironmentVariable(NfcReaderDevice.TagVariable, null);
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// The wired flow keeps its batch steps for the mode its hidden constant aw(3) names; with
        /// the stand-in that decodes nothing, that is the mode numbered 3.
        /// </summary>
        [Fact]
        public void AWiredDaliStationProgramsABatchOfTwoDevices()
        {
            var station = DaliStation(null);
            // The first device is on the bus before Start; the second replaces it only from inside
            // the DoneAndConnectNextDevice answer.
            Bus("first", Gtin + ":1");
            station.Start();

            station.Open(Path.Combine(_folder, "feature.xml"));
            station.Answer(Step.EnterBatchSize, "EnterBatchSizeStep", UserAction.Ok, storage => storage.BatchSize = 2);
            station.Answer(Step.ConnectDevice, "ConnectDevicePage", UserAction.Ok, storage => storage.DeviceConnected = true);
            station.Answer(Step.DoneAndConnectNextDevice, "DoneAndConnectNextDeviceStep", UserAction.Ok, storage => Bus("second", Gtin + ":2"));
            // The wizard page's finish-batch button.
            station.Answer(Step.FinishBatch, "FinishBatchPage", UserAction.Start);
            // After the finish-batch button, the workflow goes back to the start page and waits
            // there before the shutdown.
            station.WaitFor(Step.StartPage, null, true);
            station.Shutdown();

            Assert.Equal(ExecutionDone.Stop, station.Reason);
            // One successful write is expected for each device in the batch of two.
            Assert.Equal(2, Count(station.Trace, "WriteFeatureData ended with success"));
            foreach (var bus in new[] { "first", "second" })
            {
                // Points the DALI handler at each bus file in turn, to read back what was written.
                Environment.SetEnvironmentVariable(DaliInterfaceDevice.BusVariable, Path.Combine(_folder, bus));
                using (var dali = DaliCommunicationFactory.CreateDaliCommHandler())
                {
                    Assert.True(dali.Connect("LCN9600", "COM3"));
                    Assert.Equal(new byte[] { 0x01, 0x02 }, dali.ReadMemory(DaliCommHandler.Broadcast, 1, 3, 2));
                }
            }
        }

        [Fact]
        public void AnNfcStationProgramsTwoTagsFromTheChosenFileAndPrintsTheirLabels()
        {
            var station = NfcStation("ZDesigner-GX430t");
            // The printer writes its jobs to this file. Its time before the run, or
            // DateTime.MinValue if the file is missing, lets the assertion below tell a new job
            // apart from an old file.
            var printed = new FileInfo("/tmp/label-printer/ZDesigner-GX430t.out");
            var before = printed.Exists ? printed.LastWriteTimeUtc : DateTime.MinValue;
            station.Start();

            station.Open(Path.Combine(_folder, "feature.xml"));
            foreach (var serial in new[] { ":7", ":8" })
            {
                // A line with a tag after the port presents that tag. Rewriting the file with the
                // port alone removes the tag, and the workflow is expected back on WaitForDevice
                // before the next tag.
                Write("tags", "COM5 " + Gtin + serial);
                station.WaitFor(Step.DoneAndWaitForDeviceLeave, "DoneAndWaitForDeviceLeaveStep");
                Write("tags", "COM5");
                station.WaitFor(Step.WaitForDevice, "WaitForDevicePage");
            }

            station.Shutdown();
            Assert.Equal(2, Count(station.Trace, "Printing ended with success"));
            printed.Refresh();
            Assert.True(printed.LastWriteTimeUtc > before, "the label printer's stand-in recorded no job");
            foreach (var serial in new[] { ":7", ":8" })
            {
                // Each tag is presented again after the run so the bytes written to it can be read
                // back.
                Write("tags", "COM5 " + Gtin + serial);
                using (var nfc = NfcCommunicationFactory.CreateNfcCommunicationModule(true))
                {
                    Assert.True(nfc.Connect(NfcCommHandler.ReaderInterface, "COM5"));
                    Assert.Equal(new byte[] { 0x01, 0x02 }, nfc.ReadMemory(1, 3, 2));
                }
            }
        }

        [Fact]
        public void AWrongFeatureFileShowsItsErrorPageAndCancellingGoesBackToTheStartPage()
        {
            var station = NfcStation(null);
            station.Start();

            station.Open(Write("wrong.xml", "<FeatureConfigFileData>"));
            // The wizard page's cancel button.
            station.Answer(Step.FileError, "ConfigFileErrorView", UserAction.Exit);
            station.WaitFor(Step.StartPage, null, true);
            station.Shutdown();

            // There is only one Open call, yet two OpenFile starts are expected: the failed open,
            // and the one after cancelling returns to the start page.
            Assert.True(2 == Count(station.Trace, "OpenFile started"), station.Trace);
        }

        [Fact]
        public void SkippingGoesToTheNextDeviceAndCancellingBackToTheFile()
        {
            // The printer is enabled under a name no printer has, so the workflow stops on
            // PrinterError before it reaches a device.
            var station = DaliStation("no such printer");
            Bus("first", Gtin + ":1");
            station.Start();

            station.Open(Path.Combine(_folder, "feature.xml"));
            station.Answer(Step.PrinterError, "ErrorRetrySkipStep", UserAction.Skip);
            station.Answer(Step.ConnectDevice, "ConnectDevicePage", UserAction.Exit);
            station.Open(Path.Combine(_folder, "feature.xml"));
            station.Answer(Step.PrinterError, "ErrorRetrySkipStep", UserAction.Exit);
            station.WaitFor(Step.StartPage, null, true);
            station.Shutdown();

            // Three OpenFile starts are expected: one for each Open call, and one after the last
            // Exit returns to the start page. DataLoggingWaitForDevice starts once, after the
            // first Skip.
            Assert.True(1 == Count(station.Trace, "DataLoggingWaitForDevice started"), station.Trace);
            Assert.True(3 == Count(station.Trace, "OpenFile started"), station.Trace);
            Assert.DoesNotContain("IdentifyDevice", station.Trace);
        }

        [Fact]
        public void SkippingAMissingPrinterOnAnNfcStationWaitsForATag()
        {
            var station = NfcStation("no such printer");
            station.Start();

            station.Open(Path.Combine(_folder, "feature.xml"));
            // Skip leads past the printer check to waiting for a tag, which the test expects to
            // start exactly once.
            station.Answer(Step.PrinterError, "ErrorRetrySkipStep", UserAction.Skip);
            station.WaitFor(Step.WaitForDevice, "WaitForDevicePage");
            station.Shutdown();

            Assert.True(1 == Count(station.Trace, "WaitForDevicePresent started"), station.Trace);
        }

        /// <summary>
        /// A station whose saved preferences name the DALI interface, the mode numbered 3 and the
        /// printer.
        /// </summary>
        private static Station DaliStation(string printer)
        {
            // Only the preferences are set here; Bus sets the bus variable separately.
            return new Station(new WorkflowSettings
            {
                SelectedProtocol = CommType.Dali, SelectedInterface = "LCN9600", SelectedPort = "COM3",
                ConfigurationMode = (DeviceConfigurationMode)ActivityParameterSource.aw(3),
                LabelPrintingEnablePrinter = printer != null, LabelPrintingSelectedPrinter = printer,
            });
        }

        private Station NfcStation(string printer)
        {
            // The tag file starts with the port alone, so no tag is present when the workflow
            // starts.
            Environment.SetEnvironmentVariable(NfcReaderDevice.TagVariable, Write("tags", "COM5"));
            return new Station(new WorkflowSettings
            {
                SelectedProtocol = CommType.Nfc, SelectedInterface = "NFC reader", SelectedPort = "COM5",
                LabelPrintingEnablePrinter = printer != null, LabelPrintingSelectedPrinter = printer, LabelPrintingPrintDeviceUniqueId = true, LabelPrintingPrintQrCode = true,
            });
        }

        /// <summary>
        /// Writes a bus file that names the interface and port the DALI preferences select,
        /// followed by one device, and points the bus variable at that file.
        /// </summary>
        private void Bus(string name, string gear)
        {
            Environment.SetEnvironmentVariable(DaliInterfaceDevice.BusVariable, Write(name, "LCN9600 COM3 " + gear));
        }

        /// <summary>
        /// Files go into the test's own folder, which Dispose deletes, and any existing file of the
        /// same name is overwritten.
        /// </summary>
        private string Write(string name, params string[] lines)
        {
            var path = Path.Combine(_folder, name);
            File.WriteAllLines(path, lines);
            return path;
        }

        private static int Count(string trace, string line)
        {
            // Counts the trace lines that end in a space followed by the text, so a line counts
            // only when the text is its last, space-led part.
            return trace.Split(new[] { Environment.NewLine }, StringSplitOptions.None).Count(l => l.EndsWith(" " + line));
        }
    }
}
