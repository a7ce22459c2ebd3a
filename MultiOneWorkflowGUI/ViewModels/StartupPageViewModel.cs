/*
 * Backs the startup page by turning the workflow settings in the shared storage into display text,
 * visibilities and a file-picking command, all chosen by the feature file selection mode. In
 * barcode mode the constructor hooks the base class scan handler to the scanning service and
 * starts the service. That handler resolves the scanned text to a feature file in storage and
 * unsubscribes itself once it finishes. In manual mode the command opens a file selector that
 * writes the chosen location into the same storage. The getters read storage on every call, so
 * they reflect its current values.
 */
namespace MultiOneWorkflowGUI.ViewModels
{
    using MultiOneWorkflowGUI.Services;
    using System;
    using System.Windows;
    using System.Windows.Input;
    using WorkflowActivities.Storage;
    using WpfUtility.Commands;

    public class StartupPageViewModel : ViewModel
    {
        /// <summary>
        /// Used only when the user picks the features file by hand.
        /// </summary>
        private readonly IFileSystemService _fileSystemService;

        /// <summary>
        /// Initializes a new instance of the <see cref="StartupPageViewModel"/> class.
        /// </summary>
        /// <param name="storage">
        /// The workflow storage used by the GUI.
        /// </param>
        /// <param name="fileSystemService">
        /// The service handling the file selection.
        /// </param>
        /// <param name="scanningService">
        /// The service handling barcode scanning.
        /// </param>
        public StartupPageViewModel(WorkflowStorage storage, IFileSystemService fileSystemService, IScanningService scanningService)
            : base(storage)
        {
            this._fileSystemService = fileSystemService;

            // Stored in the base property so the base scan handler can unsubscribe itself from
            // this same service after handling a scan.
            this.ScanningService = scanningService;
  
            // Only barcode mode listens for scans; in manual mode the scanner is neither
            // subscribed nor started. The handler is attached before Start is called.
            if (this.Storage.FeatureFileSelectionMode == FeatureFileSelectionMode.BarcodeReading)
            {
                this.ScanningService.BarcodeScanned += this.BarcodeScanningServiceOnBarcodeScanned;
                this.ScanningService.Start();
            }
        }

        /// <summary>
        /// Gets the text describing the active workflow settings.
        /// </summary>
        public string WorkflowConfiguration
        {
            get
            {
                // The device-model line is always present; the other six lines are added only for
                // DALI communication. A non-DALI workflow therefore gives one line. DALI gives
                // seven lines separated by newlines, with no newline after the last one.
                string configurationText = string.Format(
                    Languages.Resources.WorkflowStrings.StartupPageViewModel_UsingCheckDeviceModel,
                    this.Storage.WorkflowConfiguration.CheckDeviceModel ? 
                        Languages.Resources.WorkflowStrings.StartupPageViewModel_Yes : Languages.Resources.WorkflowStrings.StartupPageViewModel_No);

                if (this.Storage.CommunicationType == CommLayerInterface.CommType.Dali)
                {
                    configurationText += Environment.NewLine;

                    configurationText += string.Format(
                        Languages.Resources.WorkflowStrings.StartupPageViewModel_UsingWriteAndVerify,
                        this.Storage.WorkflowConfiguration.WriteAndVerify ? 
                            Languages.Resources.WorkflowStrings.StartupPageViewModel_Yes : Languages.Resources.WorkflowStrings.StartupPageViewModel_No) + Environment.NewLine;

                    // Unlike the other flags, this one chooses between "every device" and "only
                    // once" wording rather than yes or no.
                    configurationText += string.Format(
                       Languages.Resources.WorkflowStrings.StartupPageViewModel_UsingIdentifyAlways,
                       this.Storage.WorkflowConfiguration.IdentifyAlways ?
                           Languages.Resources.WorkflowStrings.StartupPageViewModel_IdentifyEveryDevice : Languages.Resources.WorkflowStrings.StartupPageViewModel_IdentifyOnlyOnce) + Environment.NewLine;

                    configurationText += string.Format(
                      Languages.Resources.WorkflowStrings.StartupPageViewModel_UsingMultipleDeviceConfiguring,
                      this.Storage.WorkflowConfiguration.MultipleDeviceConfiguring ?
                          Languages.Resources.WorkflowStrings.StartupPageViewModel_Yes : Languages.Resources.WorkflowStrings.StartupPageViewModel_No) + Environment.NewLine;

                    configurationText += string.Format(
                      Languages.Resources.WorkflowStrings.StartupPageViewModel_UsingCommissionAll,
                      this.Storage.WorkflowConfiguration.CommissionAll ?
                          Languages.Resources.WorkflowStrings.StartupPageViewModel_Yes : Languages.Resources.WorkflowStrings.StartupPageViewModel_No) + Environment.NewLine;

                    configurationText += string.Format(
                      Languages.Resources.WorkflowStrings.StartupPageViewModel_DaliFactoryNew,
                      this.Storage.WorkflowConfiguration.DaliFactoryNew ?
                          Languages.Resources.WorkflowStrings.StartupPageViewModel_Yes : Languages.Resources.WorkflowStrings.StartupPageViewModel_No) + Environment.NewLine;

                    configurationText += string.Format(
                         Languages.Resources.WorkflowStrings.StartupPageViewModel_CheckDevicePresent,
                         this.Storage.WorkflowConfiguration.CheckDevicePresent ?
                             Languages.Resources.WorkflowStrings.StartupPageViewModel_Yes : Languages.Resources.WorkflowStrings.StartupPageViewModel_No);
                }

                return configurationText;
            }
        }

        /// <summary>
        /// Gets the visibility of the manual features file selection.
        /// </summary>
        public Visibility ManualFeaturesFileSelection
        {
            get
            {
                // Hidden, unlike Collapsed, keeps the control's layout space, so the page layout
                // does not shift between modes.
                return this.Storage.FeatureFileSelectionMode == FeatureFileSelectionMode.Manual ?
                    Visibility.Visible : Visibility.Hidden;
            }
        }

        /// <summary>
        /// Gets the visibility of the barcode features file selection.
        /// </summary>
        public Visibility AutomaticFeaturesFileSelection
        {
            get
            {
                return this.Storage.FeatureFileSelectionMode == FeatureFileSelectionMode.BarcodeReading ?
                    Visibility.Visible : Visibility.Hidden;
            }
        }

        /// <summary>
        /// Gets the command that lets the user pick the features file.
        /// </summary>
        public ICommand ShowOpenFileCommand
        {
            get
            {
                // Outside manual mode the command is null. A new RelayCommand is created on every
                // read of the property.
                return this.Storage.FeatureFileSelectionMode == FeatureFileSelectionMode.Manual ?
                    new RelayCommand(o => this.ShowOpenFileDialog()) : null;
            }
        }

        /// <summary>
        /// Lets the user select the features file.
        /// </summary>
        private void ShowOpenFileDialog()
        {
            // The selector writes the result into the shared storage; nothing is returned here.
            new StorageFileSelector().SelectFileLocation(this.Storage, this._fileSystemService);
        }
    }
}
