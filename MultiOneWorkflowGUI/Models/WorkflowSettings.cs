/*
 * Holds the user's preferences as plain properties. WorkflowSettingsStore saves an instance as XML
 * to user.config, loads it back, and copies its values into a WorkflowStorage. Properties without
 * an initializer take their type defaults: false for bools, null for strings and the zero value
 * for enums.
 */
using CommLayerInterface;
using WorkflowActivities.Storage;

namespace MultiOneWorkflowGUI.Models
{
    public class WorkflowSettings
    {
        #region Settings

        /// <summary>
        /// With no saved file this is CommType's zero value, and it becomes the storage's
        /// communication type.
        /// </summary>
        public CommType SelectedProtocol { get; set; }

        /// <summary>
        /// This and the Dali switches below reach the storage's workflow configuration only when
        /// UseLocalPreferences is true.
        /// </summary>
        public bool CheckDeviceModel { get; set; } = false; //false

        public string SelectedInterface { get; set; }

        public string SelectedPort { get; set; }

        public bool DaliVerify { get; set; } = false; //false

        public bool DaliIdentifyAlways { get; set; } = false; //false

        /// <summary>
        /// There is no initializer, but the bool default gives the same false as the explicit
        /// initializers around it.
        /// </summary>
        public bool DaliMultipleDevice { get; set; } //false

        public bool DaliCheckDevicePresent { get; set; } //false

        public bool DaliCommissionAll { get; set; } //false

        public bool DaliFactoryNew { get; set; } = false; //false

        public string WorkflowConfigurationFileLocation { get; set; }

        public string SupportedDevicesFileLocation { get; set; }

        public string SchedulerFileLocation { get; set; }

        public bool LabelDataEnabled { get; set; }

        public bool LabelPrintingSpecificData { get; set; }

        public bool LabelPrintingIncludeUniqueIdOfDevice { get; set; }

        public bool LabelPrintingEnablePrinter { get; set; }

        public string LabelPrintingSelectedPrinter { get; set; }

        /// <summary>
        /// Each label printing flag is copied one to one into the storage by ApplyTo.
        /// </summary>
        public bool LabelPrintingPrintAocCurrent { get; set; } = false; //false

        public bool LabelPrintingPrintCustomField1 { get; set; }

        public bool LabelPrintingPrintCustomField2 { get; set; }

        public bool LabelPrintingPrintDate { get; set; } = false; //false

        public bool LabelPrintingPrintDeviceUniqueId { get; set; } = false; //false

        public bool LabelPrintingPrintVersion { get; set; } = false; //false

        public bool LabelPrintingPrintQrCode { get; set; } = false; //false

        public bool CheckUniqueId { get; set; }

        public bool DisplayFeatures { get; set; }

        public string LabelDataLocation { get; set; }

        public FeatureFileSelectionMode FeatureFileSelectionMode { get; set; }

        public string BarcodeReadingFeaturesFilesLocation { get; set; }

        public string SelectedLanguage { get; set; }

        public bool DataLoggingEnabled { get; set; }

        public bool DataLoggingReadDevicePropertiesEnabled { get; set; }

        public bool DataLoggingUseCustomData { get; set; }

        public string DataLoggingFileLocation { get; set; }

        public DataLoggingFileGenerationFrequency DataLoggingFileGenerationFrequency { get; set; }

        /// <summary>
        /// Copied to the storage, where it selects the executor kind and the file filter offered
        /// for selection.
        /// </summary>
        public DeviceConfigurationMode ConfigurationMode { get; set; }

        public bool StartMaximized { get; set; }

        /// <summary>
        /// Nullable, so null means never set; ApplyTo compares with true, so null counts as false.
        /// UseWorkflowConfig below is handled the same way.
        /// </summary>
        public bool? UseLocalPreferences { get; set; }

        public bool? UseWorkflowConfig { get; set; }

        #endregion
    }
}
