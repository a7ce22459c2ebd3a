using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using ActivitiesInterface;
using CommLayer;
using CommLayerInterface;
using DevLayer.Activity;
using DeviceLayer.Device;
using FeaturesHandler;
using Scheduler;
using WorkflowDataHandler;

namespace WorkflowActivities.Storage
{
    /// <summary>
    /// The data a workflow run shares: the settings the programs fill in before the run, and what
    /// the activities find and report while it runs. The desktop program follows the run through
    /// StorageChangedEvent.
    /// </summary>
    public class WorkflowStorage
    {
        private Step _currentStep;
        private CommunicationManager _communicationManager;

        public event EventHandler StorageChangedEvent;

        public event EventHandler CommunicationManagerChangedEvent;

        #region Run settings

        public WorkflowProfile ApplicationProfile { get; set; }

        public CommType CommunicationType { get; set; }

        /// <summary>
        /// Setting it raises CommunicationManagerChangedEvent.
        /// </summary>
        public CommunicationManager CommunicationManager
        {
            get
            {
                return _communicationManager;
            }

            set
            {
                _communicationManager = value;
                CommunicationManagerChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public byte? CommunicationAddress { get; set; }

        public string SelectedInterface { get; set; }

        public string SelectedPort { get; set; }

        public string SelectedLanguage { get; set; }

        public WorkflowConfiguration WorkflowConfiguration { get; set; } = new WorkflowConfiguration();

        public string WorkflowConfigurationFileLocation { get; set; }

        public bool UseWorkflowConfigFile { get; set; }

        public bool UseLocalPreferences { get; set; }

        public bool UserPreferencesLoadFailure { get; set; }

        public bool? LunaTonePrerequisitesAreInstalled { get; set; }

        public DeviceConfigurationMode ConfigurationMode { get; set; }

        public DeviceConfigurationType ConfigurationType { get; set; }

        public bool IdentifyOnly { get; set; }

        public bool DaliFactoryNew { get; set; }

        public bool CheckUniqueId { get; set; }

        public bool DisplayFeatures { get; set; }

        public uint BatchSize { get; set; }

        public uint BatchProgress { get; set; }

        #endregion

        #region Files

        public string FileLocation { get; set; }

        public FeatureFileSelectionMode FeatureFileSelectionMode { get; set; }

        public string BarcodeReadingFeaturesFilesLocation { get; set; }

        public string SchedulerFileLocation { get; set; }

        public string SingleShotSchedulerFileLocation { get; set; }

        /// <summary>
        /// The DALI frames of the schedule file, once LoadScheduleFile read it.
        /// </summary>
        public List<ScheduleCommand> Schedule { get; set; }

        public bool ScheduleOutputEnabled { get; set; }

        public string SupportedDevicesFileLocation { get; set; }

        public SupportedDevicesCollection SupportedDevicesCollection { get; set; }

        /// <summary>
        /// The device identification found; null until then.
        /// </summary>
        public IdentifiedDevice ReadDevice { get; set; }

        /// <summary>
        /// The feature file OpenFile read; null until then.
        /// </summary>
        public FeatureConfigFileData FeatureConfigFileData { get; set; }

        /// <summary>
        /// The features of the file that the device has no room for.
        /// </summary>
        public IEnumerable<IFeatureInfo> UnmappedFeatures { get; set; }

        public List<IFeatureInfo> FeaturesWrittenToDevice { get; set; }

        public string CityTouchClientSerializedViewmodelsLocation { get; set; }

        #endregion

        #region Label data and printing

        public bool LabelDataEnabled { get; set; }

        public string LabelDataLocation { get; set; }

        public bool LabelPrintingSpecificData { get; set; }

        public bool LabelPrintingIncludeUniqueIdOfDevice { get; set; }

        public bool LabelPrintingEnablePrinter { get; set; }

        public string LabelPrintingSelectedPrinter { get; set; }

        public bool LabelPrintingPrintAocCurrent { get; set; }

        public bool LabelPrintingPrintCustomField1 { get; set; }

        public bool LabelPrintingPrintCustomField2 { get; set; }

        public bool LabelPrintingPrintDate { get; set; }

        public bool LabelPrintingPrintDeviceUniqueId { get; set; }

        public bool LabelPrintingPrintVersion { get; set; }

        public bool LabelPrintingPrintQrCode { get; set; }

        public string SpecificLabelDataValue1 { get; set; }

        public string SpecificLabelDataValue2 { get; set; }

        /// <summary>
        /// The label of the device, as GenerateLabelImage drew it for printing.
        /// </summary>
        public Bitmap LabelImage { get; set; }

        #endregion

        #region Data logging

        public bool DataLoggingEnabled { get; set; }

        public string DataLoggingFileLocation { get; set; }

        public DataLoggingFileGenerationFrequency DataLoggingFileGenerationFrequency { get; set; }

        public bool DataLoggingReadDevicePropertiesEnabled { get; set; }

        public bool DataLoggingSpecificData { get; set; }

        public string DataLoggingBatchFileName { get; set; }

        /// <summary>
        /// How the configuration of the current device ended, for its data-logging record: set to
        /// Failure by a failing step and to Success by AssignConfigurationResult.
        /// </summary>
        public ConfigurationResult ConfigurationResult { get; set; }

        #endregion

        #region Progress of the run

        /// <summary>
        /// Setting another step raises StorageChangedEvent.
        /// </summary>
        public Step CurrentStep
        {
            get
            {
                return _currentStep;
            }

            set
            {
                if (_currentStep != value)
                {
                    _currentStep = value;
                    StorageChangedEvent?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public string GuiMessage { get; set; }

        public object[] GuiMessageParams { get; set; }

        /// <summary>
        /// A step, by name, and the message to show on it: the message is stored first, so the
        /// page of the new step shows it.
        /// </summary>
        public Tuple<string, string> StepAndGuiMessage
        {
            set
            {
                GuiMessage = value.Item2;
                SetCurrentStep(value.Item1);
            }
        }

        public ExitCode LastExitCode { get; set; }

        public string PrintableLastExitCode
        {
            get
            {
                return string.Format(CultureInfo.InvariantCulture, "{0} ({1})", LastExitCode, (int)LastExitCode);
            }
        }

        public UserAction UserAction { get; set; }

        public bool DeviceConnected { get; set; }

        public bool DeviceInfoInFile { get; set; }

        public bool EarlierActivityFailed { get; set; }

        public bool FirstTimeOrBatchCanceled { get; set; }

        public void SetCurrentStep(string stepName)
        {
            CurrentStep = (Step)Enum.Parse(typeof(Step), stepName);
        }

        #endregion
    }
}
