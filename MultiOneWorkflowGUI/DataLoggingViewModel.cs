/*
 * Backs the data-logging preferences tab. The constructor copies five data-logging settings from
 * the WorkflowStorage into fields and properties. The bound properties, a folder-picker command
 * and a label-to-frequency lookup let the view edit them. Nothing reaches storage until
 * SaveToStorage runs, which writes each value twice, first to Storage and then to
 * WorkflowSettingsStore.Current.
 */
using System.Collections.Generic;
using WpfUtility.Commands;
using WorkflowActivities.Storage;
using System.Windows.Input;
using Languages.Resources;

internal class DataLoggingViewModel : MultiOneWorkflowGUI.ViewModels.Preferences.PreferencesTabItemGenericViewModel
{
    private bool _dataLoggingEnabled;
    private bool _readDevicePropertiesEnabled;
    private bool _useCustomFieldsEnabled;

    public DataLoggingViewModel(WorkflowStorage storage) : base(storage)
    {
        _dataLoggingEnabled = Storage.DataLoggingEnabled;
        DataLoggingFileLocation = Storage.DataLoggingFileLocation;
        DataLoggingFileGenerationFrequency = Storage.DataLoggingFileGenerationFrequency;
        _readDevicePropertiesEnabled = Storage.DataLoggingReadDevicePropertiesEnabled;
        // The custom-fields flag is read from DataLoggingSpecificData; on save the same value goes
        // back there and to the settings store's DataLoggingUseCustomData.
        _useCustomFieldsEnabled = Storage.DataLoggingSpecificData;
    }

    public ICommand OpenDataLoggingLocationDialogCommand
    {
        get
        {
            return new RelayCommand(OpenDataLoggingLocationDialog);
        }
    }

    public bool DataLoggingEnabled
    {
        get
        {
            return _dataLoggingEnabled;
        }
        set
        {
            _dataLoggingEnabled = value;
            InvokePropertyChanged("DataLoggingEnabled");
        }
    }

    public bool ReadDevicePropertiesEnabled
    {
        get
        {
            return _readDevicePropertiesEnabled;
        }
        set
        {
            _readDevicePropertiesEnabled = value;
            InvokePropertyChanged("ReadDevicePropertiesEnabled");
        }
    }

    public bool UseCustomFieldsEnabled
    {
        get
        {
            return _useCustomFieldsEnabled;
        }
        set
        {
            _useCustomFieldsEnabled = value;
            InvokePropertyChanged("UseCustomFieldsEnabled");
        }
    }

    /// <summary>
    /// Location and frequency are auto-properties without change notification; only the folder
    /// dialog raises an event, and only for the location.
    /// </summary>
    public string DataLoggingFileLocation { get; set; }

    public DataLoggingFileGenerationFrequency DataLoggingFileGenerationFrequency { get; set; }

    /// <summary>
    /// Maps the localized labels the view shows to the values stored in
    /// DataLoggingFileGenerationFrequency. A fresh dictionary is built on each read, so it follows
    /// the current resource strings. If two labels translate to the same text, the collection
    /// initializer throws ArgumentException.
    /// </summary>
    public Dictionary<string, DataLoggingFileGenerationFrequency> DataLoggingFileGenerationFrequencies
    {
        get
        {
            return new Dictionary<string, DataLoggingFileGenerationFrequency>
            {
                { WorkflowStrings.PreferencesViewModel_FileGenerationFrequency_PerDevice, DataLoggingFileGenerationFrequency.PerDevice },
                { WorkflowStrings.PreferencesViewModel_FileGenerationFrequency_PerBatch, DataLoggingFileGenerationFrequency.PerBatch },
                { WorkflowStrings.PreferencesViewModel_FileGenerationFrequency_PerDay, DataLoggingFileGenerationFrequency.PerDay },
                { WorkflowStrings.PreferencesViewModel_FileGenerationFrequency_PerWeek, DataLoggingFileGenerationFrequency.PerWeek },
                { WorkflowStrings.PreferencesViewModel_FileGenerationFrequency_PerMonth, DataLoggingFileGenerationFrequency.PerMonth },
            };
        }
    }

    internal override void SaveToStorage()
    {
        Storage.DataLoggingEnabled = _dataLoggingEnabled;
        Storage.DataLoggingFileLocation = DataLoggingFileLocation;
        Storage.DataLoggingFileGenerationFrequency = DataLoggingFileGenerationFrequency;
        Storage.DataLoggingReadDevicePropertiesEnabled = _readDevicePropertiesEnabled;
        Storage.DataLoggingSpecificData = _useCustomFieldsEnabled;


        // The same values are written to the shared settings store, so both places agree after a
        // save.
        WorkflowSettingsStore.Current.DataLoggingEnabled = _dataLoggingEnabled;
        WorkflowSettingsStore.Current.DataLoggingFileLocation = DataLoggingFileLocation;
        WorkflowSettingsStore.Current.DataLoggingFileGenerationFrequency = DataLoggingFileGenerationFrequency;
        WorkflowSettingsStore.Current.DataLoggingReadDevicePropertiesEnabled = _readDevicePropertiesEnabled;
        WorkflowSettingsStore.Current.DataLoggingUseCustomData = _useCustomFieldsEnabled;
    }


    private void OpenDataLoggingLocationDialog(object parameter)
    {
        OpenDataLoggingLocationDialog();
    }

    private void OpenDataLoggingLocationDialog()
    {
        using (var dialog = new System.Windows.Forms.FolderBrowserDialog())
        {
            // The picker opens at the current location; only an OK result replaces it, and the
            // change event below is raised either way.
            dialog.SelectedPath = DataLoggingFileLocation;
            dialog.ShowNewFolderButton = true;
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                DataLoggingFileLocation = dialog.SelectedPath;
            }
        }

        InvokePropertyChanged("DataLoggingFileLocation");
    }
}
