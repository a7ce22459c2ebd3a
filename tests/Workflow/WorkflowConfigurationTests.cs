/*
 * Drives the workflow core's configurator, file validators and exporters against files written
 * into a folder made per test instance. Workflow files go through Configure, which parses them
 * into a WorkflowStorage and then runs the protocol's validator. Malformed lines throw
 * WorkflowConfiguratorException, while rule conflicts only clear IsValid and fill ErrorMessage.
 * Other tests load device, scheduler, label-data and data-logging settings into a storage, and
 * export feature data and a data-logging record, reading each result back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using CommLayerInterface;
using DevLayer.Activity;
using FeatureGenerics.ViewModel;
using FileHandler.XML;
using MultiOneWorkflowCore;
using WorkflowActivities.Storage;
using WorkflowDataHandler;
using Xunit;

namespace Tests.Workflow
{
    /// <summary>
    /// The workflow core as the command-line program uses it: workflow files, supported devices,
    /// label data and data logging settings, and the files written for a device.
    /// </summary>
    public class WorkflowConfigurationTests : IDisposable
    {
        // Lower case: the workflow file parser lower-cases every value it reads.
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "workflowtests" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with its own empty
        /// folder.
        /// </summary>
        public WorkflowConfigurationTests()
        {
            Directory.CreateDirectory(_folder);
        }

        /// <summary>
        /// The recursive delete also removes subfolders made by the exporters.
        /// </summary>
        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void AWorkflowFileIsParsedAndValidatedForItsProtocol()
        {
            // The comment line, a mixed-case key and an upper-case value are all accepted. The
            // four dali keys map to the four flags checked below, and dalifactorynew, which is
            // absent, stays false.
            var dali = Configure(CommType.Dali, "# station 1", "fileversion = 1", "DaliVerify = TRUE", "daliidentifyalways = true", "dalimultidevice = true", "dalicommissionall = true", "protocol = dali");
            Assert.True(dali.IsValid, dali.ErrorMessage);
            Assert.True(dali.WriteAndVerify && dali.IdentifyAlways && dali.MultipleDeviceConfiguring && dali.CommissionAll);
            Assert.False(dali.DaliFactoryNew);

            // Commission all together with factory new is a conflict. It ends as an invalid
            // configuration whose message mentions factory new, not as an exception.
            var conflicting = Configure(CommType.Dali, "dalicommissionall = true", "dalifactorynew = true");
            Assert.False(conflicting.IsValid);
            Assert.Contains("factory new", conflicting.ErrorMessage);

            // For Nfc an existing output folder enables the link. Verify and identify end up set
            // although the file names neither, and commission all ends cleared although the file
            // asks for it.
            var nfc = Configure(CommType.Nfc, "ecofactorylinkoutputlocation = " + _folder, "dalicommissionall = true");
            Assert.True(nfc.IsValid, nfc.ErrorMessage);
            Assert.True(nfc.EcoFactoryLinkEnabled && nfc.WriteAndVerify && nfc.IdentifyAlways);
            Assert.False(nfc.CommissionAll);

            // A folder that does not exist makes the Nfc configuration invalid, and the message
            // holds the path ending in missing.
            var nfcWithoutFolder = Configure(CommType.Nfc, "ecofactorylinkoutputlocation = " + Path.Combine(_folder, "missing"));
            Assert.False(nfcWithoutFolder.IsValid);
            Assert.Contains("missing", nfcWithoutFolder.ErrorMessage);

            Assert.False(Configure(CommType.None, "daliverify = false").IsValid);
        }

        /// <summary>
        /// Each wrong line follows a valid line, so the exception comes from the wrong line alone.
        /// A non-boolean value reports the value, and a missing value reports the key. A second
        /// equals sign, an unknown key, or an nfc protocol line in a Dali storage reports the whole
        /// line.
        /// </summary>
        [Theory]
        [InlineData("daliverify = yes", "yes")]
        [InlineData("a = b = c", "a = b = c")]
        [InlineData("daliverify =", "daliverify")]
        [InlineData("unknownkey = 1", "unknownkey = 1")]
        [InlineData("protocol = nfc", "protocol = nfc")]
        public void AWorkflowFileWithAWrongLineIsRefused(string line, string reported)
        {
            var error = Assert.Throws<WorkflowConfiguratorException>(() => Configure(CommType.Dali, "dalicheckdevicepresent = true", line));
            Assert.Contains(reported, error.Message);
        }

        [Fact]
        public void AMissingWorkflowFileIsRefused()
        {
            var storage = new WorkflowStorage { CommunicationType = CommType.Dali };
            var missing = Path.Combine(_folder, "missing.csv");

            // A missing file throws, and the message names the full path.
            var error = Assert.Throws<WorkflowConfiguratorException>(() => WorkflowConfigurator.ConfigureStorageByWorkflowConfigurationFile(storage, missing));
            Assert.Contains(missing, error.Message);
            Assert.StartsWith("E", error.Message);
        }

        [Fact]
        public void TheConfiguratorFillsTheStorageFromTheSettingsFiles()
        {
            var storage = new WorkflowStorage();
            var devices = Write("devices.xml", "<SupportedDevices><Device Name=\"Driver 75W\" Gtin=\"8710000000001\" /></SupportedDevices>");
            WorkflowConfigurator.ConfigureStorageBySupportedDevicesFile(storage, devices);
            Assert.Equal("8710000000001", storage.SupportedDevicesCollection.Devices[0].Gtin);

            // A different root element and a missing file both throw. A null path then clears the
            // collection that the first call filled.
            var corrupt = Write("corrupt.xml", "<Other />");
            Assert.Throws<WorkflowConfiguratorException>(() => WorkflowConfigurator.ConfigureStorageBySupportedDevicesFile(storage, corrupt));
            Assert.Throws<WorkflowConfiguratorException>(() => WorkflowConfigurator.ConfigureStorageBySupportedDevicesFile(storage, Path.Combine(_folder, "none.xml")));
            WorkflowConfigurator.ConfigureStorageBySupportedDevicesFile(storage, null);
            Assert.Null(storage.SupportedDevicesCollection);

            var schedule = Write("plan.mos", "");
            // An empty .mos file is accepted: its path is stored, and the third argument shows up
            // in ScheduleOutputEnabled.
            WorkflowConfigurator.ConfigureStorageBySchedulerFile(storage, schedule, true);
            Assert.Equal(schedule, storage.SchedulerFileLocation);
            Assert.True(storage.ScheduleOutputEnabled);
            Assert.Throws<WorkflowConfiguratorException>(() => WorkflowConfigurator.ConfigureStorageBySchedulerFile(storage, Write("plan.MOS2", ""), false));
        }

        [Fact]
        public void LabelDataAndDataLoggingNeedAFolderThatExistsOrCanBeMade()
        {
            var storage = new WorkflowStorage();
            // With the existing per-test folder both calls succeed and store the location and the
            // frequency.
            WorkflowConfigurator.ConfigureStorageByLabelDataSettings(storage, true, _folder, true);
            WorkflowConfigurator.ConfigureStorageByDataLoggingSettings(storage, true, _folder, DataLoggingFileGenerationFrequency.PerDay, true, false);
            Assert.Equal(_folder, storage.LabelDataLocation);
            Assert.Equal(DataLoggingFileGenerationFrequency.PerDay, storage.DataLoggingFileGenerationFrequency);

            // Only a missing folder on a drive (such as D:\labels) is made; any other is refused.
            var elsewhere = Path.Combine(_folder, "not", "there");
            // A missing folder under the temp path is not one on a drive root, so both calls
            // throw, and so does an empty path.
            Assert.Throws<WorkflowConfiguratorException>(() => WorkflowConfigurator.ConfigureStorageByLabelDataSettings(storage, true, elsewhere));
            Assert.Throws<WorkflowConfiguratorException>(() => WorkflowConfigurator.ConfigureStorageByDataLoggingSettings(storage, true, elsewhere, DataLoggingFileGenerationFrequency.PerDevice, false, false));
            Assert.Throws<WorkflowConfiguratorException>(() => WorkflowConfigurator.ConfigureStorageByLabelDataSettings(storage, true, ""));
            // The refused data logging call has still left its path in the storage, though no
            // folder was created for it.
            Assert.Equal(elsewhere, storage.DataLoggingFileLocation);
            Assert.False(Directory.Exists(elsewhere));
        }

        [Fact]
        public void FeatureDataIsExportedAsCsvAndXml()
        {
            // Two groups with one child each, plus a top-level item. The serial number carries
            // trailing NUL characters and the lumen value holds a comma.
            var data = new List<SerializedFeatureItemData>
            {
                new SerializedFeatureItemData { ItemName = "Device", ItemValues = { new SerializedFeatureItemData { ItemName = "serial number", ItemValue = "1234\0\0" } } },
                new SerializedFeatureItemData { ItemName = "Output", ItemValues = { new SerializedFeatureItemData { ItemName = "AOC", ItemUnit = "mA", ItemValue = "700" } } },
                new SerializedFeatureItemData { ItemName = "Lumen", ItemValue = "1,200" },
            };

            var csv = Path.Combine(_folder, "label");
            SerializedFeatureItemDataExporterFactory.CreateExporter(FileFormat.Csv).Export(data, csv);
            var lines = File.ReadAllLines(csv + ".csv");
            // The exporter adds .csv to the given path. Names fill the first row, units the second
            // and values the third, each row ending in a comma. AOC is column four, so mA and 700
            // sit there, while group columns stay empty, the NULs are kept and "1,200" is quoted.
            Assert.Equal(new[] { "Device,serial number,Output,AOC,Lumen,", ",,,mA,,", ",1234\0\0,,700,\"1,200\"," }, lines);

            // The out subfolder does not exist, so the XML exporter must create it.
            var xml = Path.Combine(_folder, "out", "label");
            SerializedFeatureItemDataExporterFactory.CreateExporter(FileFormat.Xml).Export(data, xml);
            var document = new XmlDocument();
            document.Load(xml + ".xml");
            // In XML the NULs are gone and serial number becomes the element SerialNumber under
            // Device.
            Assert.Equal("1234", document.SelectSingleNode("/retrievedData/Device/SerialNumber").InnerText);
            Assert.Equal("700", document.SelectSingleNode("/retrievedData/Output/AOC").InnerText);

            Assert.Throws<ArgumentException>(() => SerializedFeatureItemDataExporterFactory.CreateExporter(FileFormat.Xml).Export(data, "bad\0path"));
        }

        [Fact]
        public void TheDataLoggingRecordIsWrittenAsXml()
        {
            // Device, DeviceInfo and ConfigurationData are used without being created here, so a
            // new Datalogging already holds them.
            var record = new Datalogging { Version = 1 };
            record.Device.DeviceInfo.DeviceName = "Driver 75W";
            record.Device.ConfigurationData.ConfigurationResult = ConfigurationResult.Success;
            record.Device.ConfigurationData.Protocol = CommType.Dali;
            record.Device.ConfigurationData.WorkflowConfiguration = new DataloggingWorkflowConfiguration { Verify = "true" };
            var path = Path.Combine(_folder, "log.xml");

            XMLHandler.SaveObjectToXml(path, record, typeof(Datalogging));

            var document = new XmlDocument();
            document.Load(path);
            // Version is written as an attribute, enums by their names and nested objects as
            // nested elements. Loading the file back restores the Verify string.
            Assert.Equal("1", document.SelectSingleNode("/Datalogging/@Version").Value);
            Assert.Equal("Driver 75W", document.SelectSingleNode("/Datalogging/Device/DeviceInfo/DeviceName").InnerText);
            Assert.Equal("Success", document.SelectSingleNode("/Datalogging/Device/ConfigurationData/ConfigurationResult").InnerText);
            Assert.Equal("Dali", document.SelectSingleNode("/Datalogging/Device/ConfigurationData/Protocol").InnerText);
            var readBack = (Datalogging)XMLHandler.Load(path, typeof(Datalogging));
            Assert.Equal("true", readBack.Device.ConfigurationData.WorkflowConfiguration.Verify);
        }

        /// <summary>
        /// Returns the configuration the storage holds after both steps, so flags the steps set or
        /// cleared are visible to the caller.
        /// </summary>
        private WorkflowConfiguration Configure(CommType commType, params string[] lines)
        {
            var storage = new WorkflowStorage { CommunicationType = commType };
            // Every call writes workflow.csv, replacing the file from any earlier call in the same
            // test.
            var file = Write("workflow.csv", string.Join(Environment.NewLine, lines));

            // As the command-line program does: parse and validate, then validate for the protocol.
            WorkflowConfigurator.ConfigureStorageByWorkflowConfigurationFile(storage, file);
            WorkflowFileValidatorStrategy.GetWorkflowFileValidator(commType).ValidateWorkflowFileForProtocol(storage.WorkflowConfiguration);
            return storage.WorkflowConfiguration;
        }

        private string Write(string name, string content)
        {
            var path = Path.Combine(_folder, name);
            File.WriteAllText(path, content);
            return path;
        }
    }
}
