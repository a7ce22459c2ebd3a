/*
 * Keeps one process-wide WorkflowSettings instance backed by user.config, an XML file in an
 * application-data folder. The static constructor resolves that folder and loads the file on first
 * use of the class, so Current is set before any caller reads it. Save writes Current back and
 * ApplyTo copies its values into a WorkflowStorage. A missing file counts as loaded and gives
 * default settings.
 */
using System;
using System.IO;

using MultiOneWorkflowGUI.Models;

using Utility;

using WorkflowActivities.Storage;

internal static class WorkflowSettingsStore
{
    private const string FILE_NAME = "user.config";

    private static readonly string _settingsPath;

    static WorkflowSettingsStore()
    {
        // Set to true first; LoadSettings clears it only when an existing file fails to load.
        IsSettingsLoaded = true;
        // Must be assigned before LoadSettings, which builds the file path from it.
        _settingsPath = AssemblyInfo.GetApplicationDataPathWithApplicationSpecificHash();
        LoadSettings();
    }

    /// <summary>
    /// Replacing this instance changes what the next Save writes and what ApplyTo copies.
    /// </summary>
    internal static WorkflowSettings Current { get; set; }

    internal static bool IsSettingsLoaded { get; private set; }

    internal static void Save()
    {
        // Set before writing, so a later ApplyTo stops reporting the earlier load failure even if
        // the write below throws.
        IsSettingsLoaded = true;

        if (!Directory.Exists(_settingsPath))
        {
            Directory.CreateDirectory(_settingsPath);
        }

        FileHandler.XML.XMLHandler.SaveObjectToXml(Path.Combine(_settingsPath, FILE_NAME), Current, typeof(WorkflowSettings));
    }

    /// <summary>
    /// Puts the saved preferences into the storage as the preference tabs do when they are saved,
    /// so the engine is built on them, and tells the storage whether user.config could be read.
    /// </summary>
    internal static void ApplyTo(WorkflowStorage storage)
    {
        storage.UserPreferencesLoadFailure = !IsSettingsLoaded;
        storage.CommunicationType = Current.SelectedProtocol;
        storage.SelectedInterface = Current.SelectedInterface;
        storage.SelectedPort = Current.SelectedPort;

        storage.CheckUniqueId = Current.CheckUniqueId;
        // Comparing with true turns a null preference into false.
        storage.UseLocalPreferences = Current.UseLocalPreferences == true;
        storage.WorkflowConfigurationFileLocation = Current.WorkflowConfigurationFileLocation;
        storage.UseWorkflowConfigFile = Current.UseWorkflowConfig == true;
        // The DALI switches are overwritten only with local preferences on; otherwise the
        // configuration keeps the values it already held, such as the factory defaults.
        if (storage.UseLocalPreferences)
        {
            storage.WorkflowConfiguration.CheckDeviceModel = Current.CheckDeviceModel;
            storage.WorkflowConfiguration.MultipleDeviceConfiguring = Current.DaliMultipleDevice;
            storage.WorkflowConfiguration.IdentifyAlways = Current.DaliIdentifyAlways;
            storage.WorkflowConfiguration.CheckDevicePresent = Current.DaliCheckDevicePresent;
            storage.WorkflowConfiguration.WriteAndVerify = Current.DaliVerify;
            storage.WorkflowConfiguration.CommissionAll = Current.DaliCommissionAll;
            storage.WorkflowConfiguration.DaliFactoryNew = Current.DaliFactoryNew;
        }

        storage.ConfigurationMode = Current.ConfigurationMode;
        storage.DisplayFeatures = Current.DisplayFeatures;

        storage.DataLoggingEnabled = Current.DataLoggingEnabled;
        storage.DataLoggingFileLocation = Current.DataLoggingFileLocation;
        storage.DataLoggingFileGenerationFrequency = Current.DataLoggingFileGenerationFrequency;
        storage.DataLoggingReadDevicePropertiesEnabled = Current.DataLoggingReadDevicePropertiesEnabled;
        // The settings name DataLoggingUseCustomData maps to the storage's
        // DataLoggingSpecificData.
        storage.DataLoggingSpecificData = Current.DataLoggingUseCustomData;

        storage.FeatureFileSelectionMode = Current.FeatureFileSelectionMode;
        storage.BarcodeReadingFeaturesFilesLocation = Current.BarcodeReadingFeaturesFilesLocation;
        storage.SelectedLanguage = Current.SelectedLanguage;

        storage.LabelDataEnabled = Current.LabelDataEnabled;
        storage.LabelDataLocation = Current.LabelDataLocation;
        storage.LabelPrintingSpecificData = Current.LabelPrintingSpecificData;
        storage.LabelPrintingIncludeUniqueIdOfDevice = Current.LabelPrintingIncludeUniqueIdOfDevice;
        storage.LabelPrintingEnablePrinter = Current.LabelPrintingEnablePrinter;
        storage.LabelPrintingSelectedPrinter = Current.LabelPrintingSelectedPrinter;
        storage.LabelPrintingPrintAocCurrent = Current.LabelPrintingPrintAocCurrent;
        storage.LabelPrintingPrintDeviceUniqueId = Current.LabelPrintingPrintDeviceUniqueId;
        storage.LabelPrintingPrintVersion = Current.LabelPrintingPrintVersion;
        storage.LabelPrintingPrintQrCode = Current.LabelPrintingPrintQrCode;
        storage.LabelPrintingPrintCustomField1 = Current.LabelPrintingPrintCustomField1;
        storage.LabelPrintingPrintCustomField2 = Current.LabelPrintingPrintCustomField2;
        storage.LabelPrintingPrintDate = Current.LabelPrintingPrintDate;

        storage.SupportedDevicesFileLocation = Current.SupportedDevicesFileLocation;
        storage.SchedulerFileLocation = Current.SchedulerFileLocation;
    }

    private static void LoadSettings()
    {
        // With no file, defaults are used and IsSettingsLoaded stays true, so a first run is not
        // reported as a failure.
        if (File.Exists(Path.Combine(_settingsPath, FILE_NAME)))
        {
            IsSettingsLoaded = true;

            try
            {
                // A file whose root is not a WorkflowSettings makes the cast throw inside the try,
                // so it is handled like a parse error.
                Current = (WorkflowSettings) FileHandler.XML.XMLHandler.Load(Path.Combine(_settingsPath, FILE_NAME), typeof(WorkflowSettings));
            }
            catch (Exception)
            {
                // Any load error falls back to defaults and clears the flag, and ApplyTo then sets
                // UserPreferencesLoadFailure.
                Current = new WorkflowSettings();
                IsSettingsLoaded = false;
            }
        }
        else
        {
            Current = new WorkflowSettings();
        }
    }
}
