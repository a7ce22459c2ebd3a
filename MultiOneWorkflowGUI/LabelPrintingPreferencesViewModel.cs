using MultiOneWorkflowGUI.ViewModels.Preferences;
using PrinterModule;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Input;
using WorkflowActivities.Storage;
using WpfUtility.Commands;

/// <summary>
/// Tab item for adjusting label data settings
/// </summary>
internal class LabelPrintingPreferencesViewModel : PreferencesTabItemGenericViewModel
{
    /// <summary>
    ///     Backing field for <see cref="LabelDataEnabled"/>
    /// </summary>
    private bool _labelDataEnabled;

    /// <summary>
    /// Backing field for <see cref="LabelDataEnablePrinter"/>
    /// </summary>
    private bool _labelDataEnablePrinter;

    /// <summary>
    /// Create a new label data view model
    /// </summary>
    /// <param name="storage">GUI access to the workflow storage object</param>
    public LabelPrintingPreferencesViewModel(WorkflowStorage storage)
        : base(storage)
    {
        // Writes the backing field directly so no change notification is raised while the view
        // model is still being built.
        _labelDataEnabled = Storage.LabelDataEnabled;
        LabelDataLocation = Storage.LabelDataLocation;
        LabelPrintingSpecificData = Storage.LabelPrintingSpecificData;
        LabelPrintingIncludeUniqueIdOfDevice = Storage.LabelPrintingIncludeUniqueIdOfDevice;
        LabelPrintingAocCurrent = Storage.LabelPrintingPrintAocCurrent;
        LabelPrintingDeviceUniqueId = Storage.LabelPrintingPrintDeviceUniqueId;
        LabelPrintingVersion = Storage.LabelPrintingPrintVersion;
        LabelPrintingQrCode = Storage.LabelPrintingPrintQrCode;
        LabelPrintingCustomField1 = Storage.LabelPrintingPrintCustomField1;
        LabelPrintingCustomField2 = Storage.LabelPrintingPrintCustomField2;
        LabelPrintingDate = Storage.LabelPrintingPrintDate;
        // The printer flag is read from storage here, but the selected printer is set later by
        // LoadDropDownListOfPrinters.
        LabelDataEnablePrinter = Storage.LabelPrintingEnablePrinter;
        
        // Must run after the storage values are copied, because it falls back to the default
        // printer when the stored printer name is null or whitespace.
        LoadDropDownListOfPrinters();
    }

    #region Commands

    /// <summary>
    /// Open label data location open file dialog (folder selection) command
    /// </summary>
    public ICommand OpenLabelDataLocationDialogCommand
    {
        get
        {
            // Each get builds a new RelayCommand, so a binding that reads the property twice gets
            // two distinct command objects.
            return new RelayCommand(ChoseLabelDataLocation);
        }
    }

    /// <summary>
    /// Refresh the list of installed printers command
    /// </summary>
    public ICommand RefreshDropDownLisOfPrintersCommand
    {
        get
        {
            return new RelayCommand(RefreshDropDownListOfPrinters);
        }
    }

    #endregion

    #region Implementing Properties

    /// <summary>
    /// Indicates if a label data should be written - UI.
    /// </summary>
    public bool LabelDataEnabled
    {
        get
        {
            return _labelDataEnabled;
        }
        set
        {
            _labelDataEnabled = value;
            InvokePropertyChanged("LabelDataEnabled");
        }
    }

    /// <summary>
    /// Location where the label file will be persisted to
    /// </summary>
    public string LabelDataLocation { get; set; }

    /// <summary>
    /// Indicates whether label specific data should be added as well
    /// </summary>
    public bool LabelPrintingSpecificData { get; set; }

    /// <summary>
    /// Indicates if the unique Id of a device should be printed in the label specific section
    /// </summary>
    public bool LabelPrintingIncludeUniqueIdOfDevice { get; set; }

    /// <summary>
    /// Indicates if label printing is enabled
    /// </summary>
    public bool LabelDataEnablePrinter
    {
        get
        {
            return _labelDataEnablePrinter;
        }
        set
        {
            _labelDataEnablePrinter = value;
            // Raises the notification under the name LabelDataEnablePrinter so bindings on it are
            // told of this change.
            InvokePropertyChanged("LabelDataEnablePrinter");
        }
    }

    /// <summary>
    /// List of locally installed printers
    /// </summary>
    public List<string> LabelPrinters { get; private set; }

    /// <summary>
    /// Currently selected printer
    /// </summary>
    public string LabelPrintingSelectedPrinter { get; set; }

    /// <summary>
    /// Indicates whether the batch name, AoC, and Created By should be printed
    /// </summary>
    public bool LabelPrintingAocCurrent { get; set; }

    /// <summary>
    /// Indicates whether the Custom Field 1 should be printed
    /// </summary>
    public bool LabelPrintingCustomField1 { get; set; }

    /// <summary>
    /// Indicates whether the Custom Field 2 should be printed
    /// </summary>
    public bool LabelPrintingCustomField2 { get; set; }

    /// <summary>
    /// Indicates whether the start date of the session should be printed
    /// </summary>
    public bool LabelPrintingDate { get; set; }

    /// <summary>
    /// Indicates whether the device's Unique ID should be printed
    /// </summary>
    public bool LabelPrintingDeviceUniqueId { get; set; }

    /// <summary>
    /// Indicates whether the firmware version should be printed
    /// </summary>
    public bool LabelPrintingVersion { get; set; }

    /// <summary>
    /// Indicates whether the QR code should be printed
    /// </summary>
    public bool LabelPrintingQrCode { get; set; }

    #endregion

    /// <summary>
    /// Updates the current settings
    /// </summary>
    internal override void SaveToStorage()
    {
        // Each value is written to both the workflow storage and the settings store, so the
        // running workflow and the persisted settings see the same values.
        Storage.LabelDataEnabled = _labelDataEnabled;
        // Assigning to the settings store does not save it to disk; that is left to the code that
        // owns WorkflowSettingsStore.Current.
        WorkflowSettingsStore.Current.LabelDataEnabled = _labelDataEnabled;
        WorkflowSettingsStore.Current.LabelDataLocation = LabelDataLocation;
        WorkflowSettingsStore.Current.LabelPrintingSpecificData = LabelPrintingSpecificData;
        WorkflowSettingsStore.Current.LabelPrintingIncludeUniqueIdOfDevice = LabelPrintingIncludeUniqueIdOfDevice;
        WorkflowSettingsStore.Current.LabelPrintingEnablePrinter = LabelDataEnablePrinter;
        // The selected printer is saved as it stands, and it may be the system default picked when
        // the stored name was blank.
        WorkflowSettingsStore.Current.LabelPrintingSelectedPrinter = LabelPrintingSelectedPrinter;
        WorkflowSettingsStore.Current.LabelPrintingPrintAocCurrent = LabelPrintingAocCurrent;
        WorkflowSettingsStore.Current.LabelPrintingPrintDeviceUniqueId = LabelPrintingDeviceUniqueId;
        WorkflowSettingsStore.Current.LabelPrintingPrintVersion = LabelPrintingVersion;
        WorkflowSettingsStore.Current.LabelPrintingPrintQrCode = LabelPrintingQrCode;
        WorkflowSettingsStore.Current.LabelPrintingPrintCustomField1 = LabelPrintingCustomField1;
        WorkflowSettingsStore.Current.LabelPrintingPrintCustomField2 = LabelPrintingCustomField2;
        WorkflowSettingsStore.Current.LabelPrintingPrintDate = LabelPrintingDate;

        Storage.LabelDataLocation = LabelDataLocation;
        Storage.LabelPrintingSpecificData = LabelPrintingSpecificData;
        Storage.LabelPrintingIncludeUniqueIdOfDevice = LabelPrintingIncludeUniqueIdOfDevice;
        Storage.LabelPrintingEnablePrinter = LabelDataEnablePrinter;
        Storage.LabelPrintingSelectedPrinter = LabelPrintingSelectedPrinter;
        Storage.LabelPrintingPrintAocCurrent = LabelPrintingAocCurrent;
        Storage.LabelPrintingPrintDeviceUniqueId = LabelPrintingDeviceUniqueId;
        Storage.LabelPrintingPrintVersion = LabelPrintingVersion;
        Storage.LabelPrintingPrintQrCode = LabelPrintingQrCode;
        Storage.LabelPrintingPrintCustomField1 = LabelPrintingCustomField1;
        Storage.LabelPrintingPrintCustomField2 = LabelPrintingCustomField2;
        Storage.LabelPrintingPrintDate = LabelPrintingDate;
    }

    #region Private helper methods

    /// <summary>
    /// Open the chose folder dialog for the file location
    /// </summary>
    /// <param name="parameter">Command parameter</param>
    private void ChoseLabelDataLocation(object parameter)
    {
        ChoseLabelDataLocation();
    }

    /// <summary>
    /// Refreshes the available printer list
    /// </summary>
    /// <param name="parameter">Command parameter</param>
    private void RefreshDropDownListOfPrinters(object parameter)
    {
        RefreshDropDownListOfPrinters();
    }

    /// <summary>
    /// Refreshes the available printer list and notifies the selected printer
    /// </summary>
    private void RefreshDropDownListOfPrinters()
    {
        LoadDropDownListOfPrinters();
        // LabelPrintingSelectedPrinter is a plain auto property, so the view only sees the
        // reloaded value through this explicit notification.
        InvokePropertyChanged("LabelPrintingSelectedPrinter");
    }

    /// <summary>
    /// Loads the available printer list
    /// </summary>
    private void LoadDropDownListOfPrinters()
    {
        LabelPrinters = PrinterUtility.AllInstalledPrinters();
        // A stored printer name that is null, empty or whitespace falls back to the system default
        // printer. A non-blank name is kept even when it is no longer in LabelPrinters.
        LabelPrintingSelectedPrinter = string.IsNullOrWhiteSpace(Storage.LabelPrintingSelectedPrinter) ? PrinterUtility.DefaultPrinterName() : Storage.LabelPrintingSelectedPrinter;
    }

    /// <summary>
    /// Open the chose folder dialog for the file location
    /// </summary>
    private void ChoseLabelDataLocation()
    {
        using (var dialog = new FolderBrowserDialog())
        {
            // Starts the dialog at the current folder; a null or missing path leaves the dialog at
            // its own default start.
            dialog.SelectedPath = LabelDataLocation;
            dialog.ShowNewFolderButton = true;

            if(dialog.ShowDialog() == DialogResult.OK)
            {
                // LabelDataLocation changes only on OK, so a cancelled dialog keeps the previous
                // folder.
                LabelDataLocation = dialog.SelectedPath;
            }
        }

        // Both notifications are raised even when the dialog was cancelled, because these auto
        // properties do not notify on their own.
        InvokePropertyChanged("LabelDataLocation");
        InvokePropertyChanged("LabelPrintingSpecificData");
    }

    #endregion

}
