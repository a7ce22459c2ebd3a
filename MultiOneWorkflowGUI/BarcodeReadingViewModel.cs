/*
 * Backs the barcode-reading preferences tab. The constructor copies the feature-file selection
 * mode and the features-files folder out of the WorkflowStorage. The bound properties and a
 * folder-picker command edit those copies, and SaveToStorage writes them back. Edits stay in this
 * object until SaveToStorage runs, which writes the same two values both to Storage and to
 * WorkflowSettingsStore.Current.
 */
using System.Windows.Input;
using WorkflowActivities.Storage;
using WpfUtility.Commands;

internal class BarcodeReadingViewModel : MultiOneWorkflowGUI.ViewModels.Preferences.PreferencesTabItemGenericViewModel
{
    private bool _barcodeReading;

    public BarcodeReadingViewModel(WorkflowStorage storage) : base(storage)
    {
        // Any selection mode other than BarcodeReading shows as unchecked, and saving then writes
        // Manual, so a different stored mode is saved back as Manual.
        _barcodeReading = Storage.FeatureFileSelectionMode == FeatureFileSelectionMode.BarcodeReading;
        BarcodeReadingFeaturesFilesLocation = Storage.BarcodeReadingFeaturesFilesLocation;
    }

    public ICommand OpenBarcodeReadingFeaturesFilesLocationDialogCommand
    {
        get
        {
            // A new RelayCommand is built on every read of the property; it holds no state, so
            // each instance behaves the same.
            return new RelayCommand(OpenBarcodeReadingFeaturesFilesLocationDialog);
        }
    }

    private void OpenBarcodeReadingFeaturesFilesLocationDialog(object parameter)
    {
        OpenBarcodeReadingFeaturesFilesLocationDialog();
    }

    private void OpenBarcodeReadingFeaturesFilesLocationDialog()
    {
        using (var dialog = new System.Windows.Forms.FolderBrowserDialog())
        {
            // The picker opens at the folder chosen so far; only an OK result replaces it.
            dialog.SelectedPath = BarcodeReadingFeaturesFilesLocation;
            dialog.ShowNewFolderButton = true;
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                BarcodeReadingFeaturesFilesLocation = dialog.SelectedPath;
            }
        }
        // The location is a plain auto-property that raises no change event itself, so the event
        // is raised here to refresh the bound text, even after a cancel.
        InvokePropertyChanged("BarcodeReadingFeaturesFilesLocation");
    }

    public bool BarcodeReading
    {
        get { return _barcodeReading; }
        set
        {
            _barcodeReading = value;
            InvokePropertyChanged("BarcodeReading");
        }
    }

    public string BarcodeReadingFeaturesFilesLocation { get; set; }

    internal override void SaveToStorage()
    {
        Storage.FeatureFileSelectionMode = _barcodeReading
            ? FeatureFileSelectionMode.BarcodeReading
            : FeatureFileSelectionMode.Manual;

        Storage.BarcodeReadingFeaturesFilesLocation = BarcodeReadingFeaturesFilesLocation;

        WorkflowSettingsStore.Current.FeatureFileSelectionMode = _barcodeReading
            ? FeatureFileSelectionMode.BarcodeReading
            : FeatureFileSelectionMode.Manual;

        WorkflowSettingsStore.Current.BarcodeReadingFeaturesFilesLocation = BarcodeReadingFeaturesFilesLocation;
    }
}
