/*
 * Builds a Datalogging object from the identified device, the feature file, the run settings and
 * the workflow configuration, then saves it as XML in the data-logging folder. The file name joins
 * a period prefix from Period with the GTIN and serial number from DeviceData.FileName. After a
 * successful write, the configuration result is reset to Unknown. A failed write leaves the result
 * as it was and fails with DataLoggingError.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using ActivitiesInterface;
using DevLayer.Activity;
using FeatureGenerics.ViewModel;
using FileHandler.XML;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace WorkflowActivities.Workflow
{
    /// <summary>
    /// When data logging is on and a device was identified, writes the record of the device into
    /// the data-logging folder: the device, its features, and how and with what it was configured.
    /// A record of a device that a step failed says so. Each file's name starts with the period the
    /// file generation frequency sets (the time for each device, else the day, the week or the
    /// month) and ends with the device.
    /// </summary>
    public class DataLoggingActivity : ActivityBase
    {
        public DataLoggingActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            Storage.CurrentStep = Step.DataLogging;
            // With no identified device there is nothing to record, so the step passes. The same
            // happens when logging is off.
            if (!Storage.DataLoggingEnabled || Storage.ReadDevice == null)
            {
                return new SuccessPurpose();
            }

            // One timestamp serves both the record's DateTime and the file-name period, so the two
            // always agree.
            var now = DateTime.Now;
            var device = Storage.ReadDevice;
            var configuration = Storage.WorkflowConfiguration;
            var record = new Datalogging { Version = 1 };
            record.Device.DeviceInfo.DeviceName = device.DisplayName;
            // Without a feature file, the version is empty rather than null.
            record.Device.DeviceInfo.DeviceVersion = Storage.FeatureConfigFileData?.DeviceInfo.DeviceVersion ?? string.Empty;
            record.Device.DeviceInfo.FirmwareRevision = device.Identity.FirmwareVersion;
            record.Device.DeviceInfo.HardwareVersion = device.Identity.HardwareVersion;
            record.Device.DeviceInfo.DeviceIdentifier = device.Identity.SerialNumber.ToString(CultureInfo.InvariantCulture);
            var features = new SerializedFeatureItemDataXmlExporter().Export(new List<SerializedFeatureItemData> { DeviceData.Features(device) });
            // Only the child nodes of the first exported node are stored, not that node itself.
            record.Device.Features = features[0].ChildNodes.Cast<XmlNode>().ToArray();
            // Any result other than Failure, Unknown included, is logged as Success.
            record.Device.ConfigurationData = new DataloggingConfigurationData
            {
                DateTime = now.ToString("s", CultureInfo.InvariantCulture),
                SchedulerFile = Storage.SchedulerFileLocation,
                FeatureFileLocation = Storage.FileLocation,
                ConfigurationResult = Storage.ConfigurationResult == ConfigurationResult.Failure ? ConfigurationResult.Failure : ConfigurationResult.Success,
                Protocol = Storage.CommunicationType,
                WorkflowConfiguration = new DataloggingWorkflowConfiguration
                {
                    FileLocation = Storage.WorkflowConfigurationFileLocation ?? string.Empty,
                    Verify = Flag(configuration.WriteAndVerify),
                    IdentifyAlways = Flag(configuration.IdentifyAlways),
                    MultiDevice = Flag(configuration.MultipleDeviceConfiguring),
                    CommissionAll = Flag(configuration.CommissionAll),
                    CheckDevicemodel = Flag(configuration.CheckDeviceModel),
                    DaliFactoryNew = Flag(configuration.DaliFactoryNew),
                    CheckDevicePresent = Flag(configuration.CheckDevicePresent),
                },
            };
            // Custom fields stay unset unless specific data logging is on.
            if (Storage.DataLoggingSpecificData)
            {
                record.Device.ConfigurationData.CustomFields = new DataloggingCustomFields { CustomField1 = Storage.SpecificLabelDataValue1, CustomField2 = Storage.SpecificLabelDataValue2 };
            }

            // With PerMonth the name is yyyyMM_GTIN_serial.xml, so devices logged in the same
            // month still get separate files, which differ by GTIN and serial number.
            var file = Path.Combine(Storage.DataLoggingFileLocation, Period(now) + "_" + DeviceData.FileName(device) + ".xml");
            // Only IO and access errors become a DataLoggingError failure; any other exception
            // passes up out of this step.
            try
            {
                XMLHandler.SaveObjectToXml(file, record, typeof(Datalogging));
            }
            catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException)
            {
                return Fail(Step.DataLoggingError, exception.Message, "The data-logging record cannot be written: " + exception.Message);
            }

            // Resetting after the write keeps this device's Failure out of the next device's
            // record.
            Storage.ConfigurationResult = ConfigurationResult.Unknown;
            Log("Data-logging record written to " + file + ".");
            return new SuccessPurpose();
        }

        private static string Flag(bool value)
        {
            // The record's flag fields are strings, so the value is written as lowercase text.
            return value ? "true" : "false";
        }

        private string Period(DateTime now)
        {
            // PerDevice and PerBatch both take the default, a timestamp to the second.
            switch (Storage.DataLoggingFileGenerationFrequency)
            {
                case DataLoggingFileGenerationFrequency.PerDay:
                    return now.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
                case DataLoggingFileGenerationFrequency.PerWeek:
                    // Weeks start on Monday, and week 1 is the first week with four days in the
                    // new year. The number is padded to two digits, so week 9 gives W09 after the
                    // year.
                    return now.Year + "W" + CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(now, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday).ToString("00", CultureInfo.InvariantCulture);
                case DataLoggingFileGenerationFrequency.PerMonth:
                    return now.ToString("yyyyMM", CultureInfo.InvariantCulture);
                default:
                    return now.ToString("yyyyMMdd-HHmmss", CultureInfo.InvariantCulture);
            }
        }
    }
}
