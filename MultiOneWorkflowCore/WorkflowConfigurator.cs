/*
 * Turns user-supplied workflow settings and file paths into WorkflowStorage values. Each method
 * stops at its first failed check with a WorkflowConfiguratorException whose message is a
 * WorkflowStrings text prefixed with an error number. The class keeps no state of its own: each
 * method changes only the storage passed in, apart from folders it creates. The one input a step
 * takes from earlier storage contents is storage.CommunicationType, which the workflow
 * configuration file step reads and so needs set beforehand. Label data and data logging folders
 * are created on demand, while the barcode feature folder and the scheduler and supported devices
 * files must already exist.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using DevLayer;
using DeviceLayer.Device;
using FileHandler.XML;
using Languages;
using Languages.Resources;
using PrinterModule;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace MultiOneWorkflowCore
{
    /// <summary>
    /// Validates the workflow settings and copies them into a WorkflowStorage. Most methods store
    /// their inputs before checking them, so the storage holds the given values even when a
    /// WorkflowConfiguratorException is thrown; ConfigureStorageBySchedulerFile and
    /// ConfigureStorageBySupportedDevicesFile store only what passes their checks.
    /// </summary>
    public static class WorkflowConfigurator
    {
        /// <summary>
        /// Activity: Configures the storage by parsing the workflow configuration file.
        /// </summary>
        public static void ConfigureStorageByWorkflowConfigurationFile(WorkflowStorage storage, string workflowConfigurationFilePath)
        {
            // A fresh parser per call, so flags from an earlier parse never leak into this one.
            var parser = GetWorkflowFileParser();
            try
            {
                // The communication type steers parsing, so storage.CommunicationType must be set
                // before this activity runs.
                parser.ParseWorkflowFile(workflowConfigurationFilePath, storage.CommunicationType);
            }
            catch (WorkflowFileParserException exception)
            {
                // The parser's own message is passed on unchanged; the original exception stays
                // available as the inner exception.
                throw new WorkflowConfiguratorException(exception.Message, exception);
            }
            catch (ArgumentException exception)
            {
                // The argument error's message fills the placeholder of the could-not-be-parsed
                // text.
                throw new WorkflowConfiguratorException(string.Format(Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.WorkflowCore_WorkflowFileCouldNotBeParsed), exception.Message), exception);
            }
            finally
            {
                // Runs in finally, so whatever the parser holds is copied and validated even after
                // a parse failure; if the validator throws here, its exception replaces the
                // wrapped parse exception that was pending.
                storage.WorkflowConfiguration.WriteAndVerify = parser.WriteAndVerify;
                storage.WorkflowConfiguration.IdentifyAlways = parser.IdentifyAlways;
                storage.WorkflowConfiguration.MultipleDeviceConfiguring = parser.MultipleDeviceConfiguring;
                storage.WorkflowConfiguration.CommissionAll = parser.CommissionAll;
                storage.WorkflowConfiguration.CheckDeviceModel = parser.CheckDeviceModel;
                storage.WorkflowConfiguration.DaliFactoryNew = parser.DaliFactoryNew;
                storage.WorkflowConfiguration.EcoFactoryLinkOutputLocation = parser.EcoFactoryLinkOutputLocation;
                storage.WorkflowConfiguration.EcoFactoryLinkEnabled = parser.EcoFactoryLinkEnabled;
                storage.WorkflowConfiguration.CheckDevicePresent = parser.CheckDevicePresent;
                storage.WorkflowConfiguration.AllMandatoryFieldsProvided = parser.AllMandatoryFieldsProvided;

                // The validator is picked by communication type and checks the configuration
                // values just copied above.
                var workflowFileValidator = WorkflowFileValidatorStrategy.GetWorkflowFileValidator(storage.CommunicationType);
                workflowFileValidator.ValidateWorkflowFile(storage.WorkflowConfiguration);
            }
        }

        /// <summary>
        /// Activity: Configures the storage by reading the supported devices file, when a file path is given.
        /// </summary>
        public static void ConfigureStorageBySupportedDevicesFile(WorkflowStorage storage, string supportedDevicesFilePath)
        {
            // An empty or null path means no supported device list, not an error; the collection
            // is reset to null.
            if (string.IsNullOrEmpty(supportedDevicesFilePath))
            {
                storage.SupportedDevicesCollection = null;
            }
            else
            {
                try
                {
                    // For a bare file name such as "devices.xml" the directory is an empty string,
                    // Directory.Exists returns false and the path-not-found error is raised.
                    string directory = Path.GetDirectoryName(supportedDevicesFilePath);
                    if (directory != null && Directory.Exists(directory))
                    {
                        if (File.Exists(supportedDevicesFilePath))
                        {
                            // Only a successful load replaces the collection; on any failure the
                            // storage keeps its previous value.
                            storage.SupportedDevicesCollection = (SupportedDevicesCollection)XMLHandler.Load(supportedDevicesFilePath, typeof(SupportedDevicesCollection));
                        }
                        else
                        {
                            // These WorkflowConfiguratorExceptions are not caught by the handlers
                            // below and reach the caller as thrown.
                            throw new WorkflowConfiguratorException(string.Format(Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.WorkflowConfigurator_SupportedDevicesFileNotFound), supportedDevicesFilePath));
                        }
                    }
                    else
                    {
                        throw new WorkflowConfiguratorException(string.Format(Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.WorkflowConfigurator_SupportedDevicesFilePathNotFound), supportedDevicesFilePath));
                    }
                }
                catch (InvalidOperationException exception)
                {
                    throw new WorkflowConfiguratorException(Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.WorkflowConfigurator_SupportedDevicesFileWrongOrCorrupt), exception);
                }
                catch (IOException exception)
                {
                    throw new WorkflowConfiguratorException(Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.WorkflowConfigurator_SupportedDevicesFileWrongOrCorrupt), exception);
                }
            }
        }

        /// <summary>
        /// Activity: Configures the storage by checking if the scheduler file is valid and scheduling output is configured or not.
        /// </summary>
        public static void ConfigureStorageBySchedulerFile(WorkflowStorage storage, string schedulerFilePath, bool scheduleOutput)
        {
            // An unset scheduler file is stored as string.Empty, not null.
            if (string.IsNullOrEmpty(schedulerFilePath))
            {
                storage.SchedulerFileLocation = string.Empty;
            }
            else
            {
                if (File.Exists(schedulerFilePath))
                {
                    // The comparison is exact and case-sensitive: "plan.mos" is accepted, while
                    // "plan.MOS" or "plan.txt" raise the wrong-or-corrupt error.
                    if (Path.GetExtension(schedulerFilePath) == ".mos")
                    {
                        storage.SchedulerFileLocation = schedulerFilePath;
                    }
                    else
                    {
                        throw new WorkflowConfiguratorException(string.Format(Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.WorkflowConfigurator_SchedulerFileWrongOrCorrupt), schedulerFilePath));
                    }
                }
                else
                {
                    throw new WorkflowConfiguratorException(string.Format(Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.WorkflowConfigurator_SchedulerFilePathNotFound), schedulerFilePath));
                }
            }

            // Reached only when no check above threw, so a rejected scheduler path leaves the
            // previous flag in place.
            storage.ScheduleOutputEnabled = scheduleOutput;
        }

        /// <summary>
        /// Stores all four values first, then validates the location only when label data is
        /// enabled; a disabled feature accepts any location, even null.
        /// </summary>
        public static void ConfigureStorageByLabelDataSettings(WorkflowStorage storage, bool labelDataEnabled, string labelDataLocation, bool labelSpecificData = false, bool includeUniqueIdOfDevice = false)
        {
            storage.LabelDataEnabled = labelDataEnabled;
            storage.LabelDataLocation = labelDataLocation;
            storage.LabelPrintingSpecificData = labelSpecificData;
            storage.LabelPrintingIncludeUniqueIdOfDevice = includeUniqueIdOfDevice;

            if (labelDataEnabled)
            {
                if (!string.IsNullOrEmpty(labelDataLocation))
                {
                    // An existing folder is accepted as it is; a missing one must be an absolute
                    // drive path before creation is tried.
                    if (!Directory.Exists(labelDataLocation))
                    {
                        // The pattern accepts only a drive letter, a colon and a backslash as the
                        // first three characters.
                        var regex = new Regex(@"^[a-zA-Z]:\\$");
                        // The length check rejects a bare root and keeps Substring in range:
                        // "D:\Labels" passes and is created, while "D:\", "Labels" and
                        // "\\server\share" all fail here.
                        if (labelDataLocation.Length < 4 || !regex.IsMatch(labelDataLocation.Substring(0, 3)))
                        {
                            throw new WorkflowConfiguratorException(string.Format(Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.WorkflowConfigurator_UnableToCreateLabelDataFolder), labelDataLocation));
                        }

                        try
                        {
                            // CreateDirectory also creates any missing parent folders along the
                            // path.
                            Directory.CreateDirectory(labelDataLocation);
                        }
                        catch (Exception exception)
                        {
                            // The listed failure types become a configurator error naming the
                            // folder; anything else is rethrown unchanged with its stack.
                            if (exception is IOException || exception is UnauthorizedAccessException || exception is ArgumentException || exception is NotSupportedException)
                            {
                                throw new WorkflowConfiguratorException(string.Format(Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.WorkflowConfigurator_UnableToCreateLabelDataFolder), labelDataLocation), exception);
                            }

                            throw;
                        }
                    }
                }
                else
                {
                    throw new WorkflowConfiguratorException(Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.WorkflowConfigurator_LabelDataFolderNotSet));
                }
            }
        }

        /// <summary>
        /// Stores all nine values, then, only if printing is enabled, checks in order: some printer
        /// installed, a printer selected, that printer installed and connected, and at least one
        /// label item chosen.
        /// </summary>
        public static void ConfigureStorageByLabelDataPrintingSettings(WorkflowStorage storage, bool labelPrintingPrinterEnable, string labelPrintingSelectedPrinter, bool printAocCurrent, bool printCustomField1,
                                                                       bool printCustomField2, bool printDate, bool printDeviceUniqueId, bool printVersion, bool printQrCode)
        {
            storage.LabelPrintingEnablePrinter = labelPrintingPrinterEnable;
            storage.LabelPrintingSelectedPrinter = labelPrintingSelectedPrinter;
            storage.LabelPrintingPrintAocCurrent = printAocCurrent;
            storage.LabelPrintingPrintCustomField1 = printCustomField1;
            storage.LabelPrintingPrintCustomField2 = printCustomField2;
            storage.LabelPrintingPrintDate = printDate;
            storage.LabelPrintingPrintDeviceUniqueId = printDeviceUniqueId;
            storage.LabelPrintingPrintVersion = printVersion;
            storage.LabelPrintingPrintQrCode = printQrCode;

            if (labelPrintingPrinterEnable)
            {
                // Having no printer at all gets its own message before the selection is examined.
                if (!PrinterUtility.AllInstalledPrinters().Any())
                {
                    throw new WorkflowConfiguratorException(Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.WorkflowConfigurator_NoPrinterInstalled));
                }

                if (string.IsNullOrEmpty(labelPrintingSelectedPrinter))
                {
                    throw new WorkflowConfiguratorException(Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.WorkflowConfigurator_PrinterNotSelected));
                }

                if (!PrinterUtility.AllInstalledPrinters().Contains(labelPrintingSelectedPrinter))
                {
                    throw new WorkflowConfiguratorException(Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.WorkflowConfigurator_SelectedPrinterIsNotInstalled));
                }

                if (!PrinterUtility.PrinterIsConnected(labelPrintingSelectedPrinter))
                {
                    throw new WorkflowConfiguratorException(string.Format(Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.WorkflowConfigurator_SelectedPrinterNotConnected), labelPrintingSelectedPrinter));
                }

                // Reads the print flags stored at the top of this method, so those assignments
                // must stay before this check.
                if (!AnyLabelContentItemSelected(storage))
                {
                    throw new WorkflowConfiguratorException(string.Format(Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.Workflowconfigurator_NoLabelContentItemIsSelected)));
                }
            }
        }

        /// <summary>
        /// Only Filename mode needs a folder; other modes store the location without any check.
        /// </summary>
        public static void ConfigureStorageByBarcodeReadingSettings(WorkflowStorage storage, FeatureFileSelectionMode featureFileSelectionMode, string barcodeReadingFeaturesFilesLocation)
        {
            storage.FeatureFileSelectionMode = featureFileSelectionMode;
            storage.BarcodeReadingFeaturesFilesLocation = barcodeReadingFeaturesFilesLocation;

            if (featureFileSelectionMode == FeatureFileSelectionMode.Filename)
            {
                if (string.IsNullOrEmpty(barcodeReadingFeaturesFilesLocation))
                {
                    throw new WorkflowConfiguratorException(Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.WorkflowConfigurator_BarcodeReadingFeaturesFilesFolderNotSet));
                }

                // Unlike the label and logging folders, this folder is never created and must
                // already exist.
                if (!Directory.Exists(barcodeReadingFeaturesFilesLocation))
                {
                    throw new WorkflowConfiguratorException(string.Format(Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.WorkflowConfigurator_BarcodeReadingFeaturesFilesFolderNotFound), barcodeReadingFeaturesFilesLocation));
                }
            }
        }

        /// <summary>
        /// Mirrors the label data rules: every value is stored first, and only an enabled feature
        /// requires a location that exists or can be created.
        /// </summary>
        public static void ConfigureStorageByDataLoggingSettings(WorkflowStorage storage, bool dataLoggingEnabled, string dataLoggingFileLocation, DataLoggingFileGenerationFrequency dataLoggingFileGenerationFrequency, bool dataLoggingReadDeviceProperties, bool dataLoggingSpecificData)
        {
            storage.DataLoggingEnabled = dataLoggingEnabled;
            storage.DataLoggingFileLocation = dataLoggingFileLocation;
            storage.DataLoggingFileGenerationFrequency = dataLoggingFileGenerationFrequency;
            storage.DataLoggingReadDevicePropertiesEnabled = dataLoggingReadDeviceProperties;
            storage.DataLoggingSpecificData = dataLoggingSpecificData;

            if (dataLoggingEnabled)
            {
                if (!string.IsNullOrEmpty(dataLoggingFileLocation))
                {
                    if (!Directory.Exists(dataLoggingFileLocation))
                    {
                        // Same drive-root rule as for label data: "E:\Logs" is created, a relative
                        // or network path is rejected.
                        var regex = new Regex(@"^[a-zA-Z]:\\$");
                        if (dataLoggingFileLocation.Length < 4 || !regex.IsMatch(dataLoggingFileLocation.Substring(0, 3)))
                        {
                            throw new WorkflowConfiguratorException(string.Format(Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.WorkflowConfigurator_UnableToCreateDataLoggingFileDataFolder), dataLoggingFileLocation));
                        }

                        try
                        {
                            Directory.CreateDirectory(dataLoggingFileLocation);
                        }
                        catch (Exception exception)
                        {
                            if (exception is IOException || exception is UnauthorizedAccessException || exception is ArgumentException || exception is NotSupportedException)
                            {
                                throw new WorkflowConfiguratorException(string.Format(Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.WorkflowConfigurator_UnableToCreateDataLoggingFileDataFolder), dataLoggingFileLocation), exception);
                            }

                            throw;
                        }
                    }
                }
                else
                {
                    throw new WorkflowConfiguratorException(Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.WorkflowConfigurator_DataLoggingFolderNotSet));
                }
            }
        }

        /// <summary>
        /// The parser is handed out as its base type, so callers use only the base members.
        /// </summary>
        private static WorkflowFileParserBase GetWorkflowFileParser()
        {
            return new WorkflowFileParser();
        }

        /// <summary>
        /// True when at least one of the seven label content flags is set.
        /// </summary>
        private static bool AnyLabelContentItemSelected(WorkflowStorage storage)
        {
            return storage.LabelPrintingPrintAocCurrent || storage.LabelPrintingPrintCustomField1 || storage.LabelPrintingPrintCustomField2 || storage.LabelPrintingPrintDate || storage.LabelPrintingPrintDeviceUniqueId || storage.LabelPrintingPrintVersion || storage.LabelPrintingPrintQrCode;
        }
    }
}
