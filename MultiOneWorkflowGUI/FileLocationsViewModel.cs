/*
 * Backs the file-locations preferences tab. The constructor reads the supported-devices file path,
 * the scheduler file path and whether DALI communication is in use from the WorkflowStorage. Two
 * commands open CSV file pickers that replace those paths, and SaveToStorage writes both paths
 * back to Storage and to WorkflowSettingsStore.Current. Edits are held in this object until
 * SaveToStorage runs.
 */
using System.Windows.Input;
using WorkflowActivities.Storage;
using WpfUtility.Commands;

internal class FileLocationsViewModel : MultiOneWorkflowGUI.ViewModels.Preferences.PreferencesTabItemGenericViewModel
{
    public FileLocationsViewModel(WorkflowStorage storage) : base(storage)
    {
        SupportedDevicesFileLocation = Storage.SupportedDevicesFileLocation;
        // A scheduler file, DALI frames, can only be loaded with DALI communication. This flag is
        // worked out once here; it is never refreshed or saved.
        SchedulerFileCanBeLoaded = Storage.CommunicationType == CommLayerInterface.CommType.Dali;
        SchedulerFileLocation = Storage.SchedulerFileLocation;
    }

    public ICommand OpenSupportedDevicesFileDialogCommand
    {
        get
        {
            return new RelayCommand(OpenSupportedDevicesFileDialog);
        }
    }

    public ICommand OpenSchedulerFileDialogCommand
    {
        get
        {
            return new RelayCommand(OpenSchedulerFileDialog);
        }
    }

    private void OpenSupportedDevicesFileDialog(object parameter)
    {
        OpenSupportedDevicesFileDialog();
    }

    private void OpenSchedulerFileDialog(object parameter)
    {
        OpenSchedulerFileDialog();
    }

    private void OpenSupportedDevicesFileDialog()
    {
        using (var dialog = new System.Windows.Forms.OpenFileDialog
        {
            Filter = $"{Languages.Resources.WorkflowStrings.PreferencesViewModel_SupportedDevices}" + @" file|*.csv"
        })
        {
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                SupportedDevicesFileLocation = dialog.FileName;
            }
        }

        // The path is a plain auto-property, so the event is raised by hand; it fires even when
        // the dialog is cancelled and the path is unchanged.
        InvokePropertyChanged("SupportedDevicesFileLocation");
    }
    /// <summary>
    /// Same flow as OpenSupportedDevicesFileDialog, but the pick is stored in
    /// SchedulerFileLocation.
    /// </summary>
    private void OpenSchedulerFileDialog()
    {
        using (var dialog = new System.Windows.Forms.OpenFileDialog
        {
            Filter = $"{Languages.Resources.WorkflowStrings.PreferencesViewModel_MultiOneSchedulerFile}" + @" file|*.csv"
        })
        {
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                SchedulerFileLocation = dialog.FileName;
            }
        }

        InvokePropertyChanged("SchedulerFileLocation");
    }

    public string SupportedDevicesFileLocation { get; set; }
    public bool SchedulerFileCanBeLoaded { get; set; }
    public string SchedulerFileLocation { get; set; }

    internal override void SaveToStorage()
    {
        // The scheduler path is saved even when SchedulerFileCanBeLoaded is false.
        Storage.SupportedDevicesFileLocation = SupportedDevicesFileLocation;
        Storage.SchedulerFileLocation = SchedulerFileLocation;
        WorkflowSettingsStore.Current.SchedulerFileLocation = SchedulerFileLocation;
        WorkflowSettingsStore.Current.SupportedDevicesFileLocation = SupportedDevicesFileLocation;
    }
}
