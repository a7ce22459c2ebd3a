/*
 * Backs the workflow-options preferences tab. The constructor gathers the unique-ID,
 * local-preferences, workflow-config-file, configuration-mode and display settings from the
 * WorkflowStorage, and the device-model and DALI flags from WorkflowSettingsStore.Current. The
 * properties and a CSV file picker let the view edit them, and SaveToStorage writes them back.
 * Every value goes to the settings store. Storage receives all but the device-model and DALI flags
 * directly; those flags are copied into Storage.WorkflowConfiguration only when local preferences
 * are on.
 */
using System.Windows.Input;
using Languages.Resources;
using WorkflowActivities.Storage;
using WpfUtility.Commands;

/// <summary>
/// Local Preference Tab Item View Controller
/// </summary>
internal class WorkflowOptionsViewModel : MultiOneWorkflowGUI.ViewModels.Preferences.PreferencesTabItemGenericViewModel
{
    private bool _useLocalPreferences;
    private bool _useWorkflowConfigFile;

    public WorkflowOptionsViewModel(WorkflowStorage storage) : base(storage)
    {
        CheckUniqueId = Storage.CheckUniqueId;
        UseLocalPreferences = Storage.UseLocalPreferences;
        WorkflowConfigurationFileLocation = Storage.WorkflowConfigurationFileLocation;
        ConfigurationMode = Storage.ConfigurationMode;
        DisplayFeatures = Storage.DisplayFeatures;
        // Unlike the values above, CheckDeviceModel and the six DALI flags are read from the
        // settings store, which is also where SaveToStorage always writes them.
        CheckDeviceModel = WorkflowSettingsStore.Current.CheckDeviceModel;
        UseWorkflowConfigFile = Storage.UseWorkflowConfigFile;
        DaliVerify = WorkflowSettingsStore.Current.DaliVerify;
        DaliIdentifyAlways = WorkflowSettingsStore.Current.DaliIdentifyAlways;
        DaliMultipleDevice = WorkflowSettingsStore.Current.DaliMultipleDevice;
        DaliCheckDevicePresent = WorkflowSettingsStore.Current.DaliCheckDevicePresent;
        DaliCommissionAll = WorkflowSettingsStore.Current.DaliCommissionAll;
        DaliFactoryNew = WorkflowSettingsStore.Current.DaliFactoryNew;
    }

    public ICommand OpenWorkflowFileDialogCommand
    {
        get
        {
            return new RelayCommand(OpenWorkflowFileDialog);
        }
    }

    /// <summary>
    /// These flags raise no change event; they are only read back when SaveToStorage runs.
    /// </summary>
    public bool DaliVerify { get; set; }

    public bool DaliIdentifyAlways { get; set; }
    public bool DaliMultipleDevice { get; set; }
    public bool DaliCheckDevicePresent { get; set; }
    public bool DaliCommissionAll { get; set; }
    public bool DaliFactoryNew { get; set; }

    public string WorkflowConfigurationFileLocation { get; set; }

    public bool CheckDeviceModel { get; set; }

    public bool CheckUniqueId { get; set; }

    public bool DisplayFeatures { get; set; }


    public bool UseLocalPreferences
    {
        get
        {
            return _useLocalPreferences;
        }
        set
        {
            _useLocalPreferences = value;
            InvokePropertyChanged("UseLocalPreferences");
        }
    }

    public bool UseWorkflowConfigFile
    {
        get
        {
            return _useWorkflowConfigFile;
        }
        set
        {
            _useWorkflowConfigFile = value;
            InvokePropertyChanged("UseWorkflowConfigFile");
        }
    }

    public DeviceConfigurationMode ConfigurationMode { get; set; }

    /// <summary>
    /// Maps localized labels to configuration modes for the view; for example, the Unlimited label
    /// resource selects DeviceConfigurationMode.Normal. A new dictionary is built on each read, and
    /// labels that translate to the same text would make the initializer throw ArgumentException.
    /// </summary>
    public System.Collections.Generic.Dictionary<string, DeviceConfigurationMode> ConfigurationModes
    {
        get
        {
            return new System.Collections.Generic.Dictionary<string, DeviceConfigurationMode>
            {
                { WorkflowStrings.PreferencesViewModel_ConfigurationMode_Unlimited, DeviceConfigurationMode.Normal },
                { WorkflowStrings.PreferencesViewModel_ConfigurationMode_BatchSize, DeviceConfigurationMode.Batch },
                { WorkflowStrings.PreferencesViewModel_ConfigurationMode_SingleShot, DeviceConfigurationMode.SingleShot }
            };
        }
    }

    internal override void SaveToStorage()
    {
        Storage.CheckUniqueId = CheckUniqueId;
        Storage.UseLocalPreferences = UseLocalPreferences;
        WorkflowSettingsStore.Current.CheckUniqueId = CheckUniqueId;
        WorkflowSettingsStore.Current.WorkflowConfigurationFileLocation = WorkflowConfigurationFileLocation;
        WorkflowSettingsStore.Current.DaliIdentifyAlways = DaliIdentifyAlways;
        // The settings store names this UseWorkflowConfig, while Storage uses
        // UseWorkflowConfigFile; both get the same value.
        WorkflowSettingsStore.Current.UseWorkflowConfig = UseWorkflowConfigFile;
        WorkflowSettingsStore.Current.DaliCheckDevicePresent = DaliCheckDevicePresent;
        WorkflowSettingsStore.Current.DaliCommissionAll = DaliCommissionAll;
        WorkflowSettingsStore.Current.DisplayFeatures = DisplayFeatures;
        WorkflowSettingsStore.Current.DaliVerify = DaliVerify;
        WorkflowSettingsStore.Current.DaliMultipleDevice = DaliMultipleDevice;
        WorkflowSettingsStore.Current.CheckDeviceModel = CheckDeviceModel;
        WorkflowSettingsStore.Current.UseLocalPreferences = UseLocalPreferences;
        WorkflowSettingsStore.Current.DaliFactoryNew = DaliFactoryNew;
        WorkflowSettingsStore.Current.ConfigurationMode = ConfigurationMode;

        Storage.WorkflowConfigurationFileLocation = WorkflowConfigurationFileLocation;
        Storage.UseWorkflowConfigFile = UseWorkflowConfigFile;
        // With local preferences off, the device-model and DALI flags are not copied into
        // Storage.WorkflowConfiguration, which keeps whatever it held; they are still saved to the
        // settings store above. Example: DaliVerify true with UseLocalPreferences false leaves
        // WriteAndVerify unchanged.
        if (UseLocalPreferences)
        {
            Storage.WorkflowConfiguration.CheckDeviceModel = CheckDeviceModel;
            // The property names differ here: DaliMultipleDevice sets MultipleDeviceConfiguring
            // and DaliVerify sets WriteAndVerify.
            Storage.WorkflowConfiguration.MultipleDeviceConfiguring = DaliMultipleDevice;
            Storage.WorkflowConfiguration.IdentifyAlways = DaliIdentifyAlways;
            Storage.WorkflowConfiguration.CheckDevicePresent = DaliCheckDevicePresent;
            Storage.WorkflowConfiguration.WriteAndVerify = DaliVerify;
            Storage.WorkflowConfiguration.CommissionAll = DaliCommissionAll;
            Storage.WorkflowConfiguration.DaliFactoryNew = DaliFactoryNew;
        }

        Storage.ConfigurationMode = ConfigurationMode;
        Storage.DisplayFeatures = DisplayFeatures;
    }


    private void OpenWorkflowFileDialog(object parameter)
    {
        OpenWorkflowFileDialog();
    }

    private void OpenWorkflowFileDialog()
    {
        using (var dialog = new System.Windows.Forms.OpenFileDialog
        {
            Filter = $"{WorkflowStrings.PreferencesViewModel_WorkflowConfiguration}" + @" file|*.csv"
        })
        {
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                WorkflowConfigurationFileLocation = dialog.FileName;
            }
        }

        // Raised by hand because the location is an auto-property; it fires after a cancel too,
        // when the path has not changed.
        InvokePropertyChanged("WorkflowConfigurationFileLocation");
    }
}
