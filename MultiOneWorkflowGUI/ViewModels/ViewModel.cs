/*
 * Provides the shared base for view models that work on one WorkflowStorage. It captures the
 * dispatcher of the constructing thread and raises PropertyChanged through a handler list that is
 * updated without locks. It also holds the barcode handler, which turns a scanned string into a
 * feature file path and configuration type in storage. On success the handler sets the user action
 * to Start, and when the mode is not barcode it sets Exit; in both cases it then unsubscribes. The
 * two failure paths return early, so the handler stays attached for another scan.
 */
using FeaturesHandler.Activity;
using MultiOneWorkflowGUI.Services;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Threading;
using WorkflowActivities.Storage;

namespace MultiOneWorkflowGUI.ViewModels
{
    public abstract partial class ViewModel : INotifyPropertyChanged
    {
        private PropertyChangedEventHandler propertyChanged;

        private readonly Dispatcher dispatcher;

        protected ViewModel()
        {
            // This is the dispatcher of whichever thread runs the constructor, so the view model
            // should be created on the UI thread for UiDispatcher to be the UI dispatcher.
            this.dispatcher = Dispatcher.CurrentDispatcher;
        }

        protected ViewModel(WorkflowStorage storage) : this()
        {
            this.Storage = storage;
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // Compare-and-swap loop. If another thread changes the field between the read and
                // the swap, CompareExchange returns that newer list, which differs from newValue,
                // so the loop retries with it.
                PropertyChangedEventHandler initialValue = this.propertyChanged;
                PropertyChangedEventHandler newValue;
                do
                {
                    newValue = initialValue;

                    initialValue =
                        System.Threading.Interlocked.CompareExchange(
                            ref this.propertyChanged,
                            (PropertyChangedEventHandler)Delegate.Combine(newValue, value),
                            newValue);
                }
                while ((object)initialValue != (object)newValue);
            }

            remove
            {
                // Same retry pattern as add. Removing a handler that is not in the list leaves the
                // list unchanged.
                PropertyChangedEventHandler initialValue = this.propertyChanged;
                PropertyChangedEventHandler newValue;
                do
                {
                    newValue = initialValue;

                    initialValue =
                        System.Threading.Interlocked.CompareExchange(
                            ref this.propertyChanged,
                            (PropertyChangedEventHandler)Delegate.Remove(newValue, value),
                            newValue);
                }
                while ((object)initialValue != (object)newValue);
            }
        }

        internal Dispatcher UiDispatcher
        {
            get
            {
                return this.dispatcher;
            }
        }

        protected WorkflowStorage Storage
        {
            get;
            set;
        }

        protected IScanningService ScanningService
        {
            get;
            set;
        }

        protected void InvokePropertyChanged(string propertyName)
        {
            // The local copy keeps a concurrent removal of the last handler from causing a null
            // call between the check and the invoke. Handlers run on the calling thread.
            PropertyChangedEventHandler changedEvent = this.propertyChanged;
            if (changedEvent == null)
            {
                return;
            }
            changedEvent.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void BarcodeScanningServiceOnBarcodeScanned(object sender, BarcodeScannedEventArgs barcodeScannedEventArgs)
        {
            switch (this.Storage.FeatureFileSelectionMode)
            {
                case FeatureFileSelectionMode.BarcodeReading:
                    // Choosing by extension applies only to scheduler-file configuration over a
                    // non-NFC link. In every other case a scan is taken as an encrypted file.
                    bool selectByExtension = this.Storage.ConfigurationMode == DeviceConfigurationMode.ConfigureSchedulerFile
                        && this.Storage.CommunicationType != CommLayerInterface.CommType.Nfc;

                    // The scan is a file name relative to the configured folder. For example,
                    // folder C:\f and scan abc.xml give C:\f\abc.xml, which has an extension and
                    // is used without an existence check.
                    string scannedFile = Path.Combine(this.Storage.BarcodeReadingFeaturesFilesLocation, barcodeScannedEventArgs.Result);

                    if (Path.HasExtension(scannedFile))
                    {
                        if (selectByExtension)
                        {
                            this.SetConfigurationTypeAndFilePath(scannedFile);
                        }
                        else
                        {
                            this.Storage.FileLocation = scannedFile;
                            this.Storage.ConfigurationType = DeviceConfigurationType.Encrypted;
                        }
                    }
                    else
                    {
                        // A scan without an extension, such as abc, gives abc.aes. When extensions
                        // are not used for the choice, that path is taken without checking that it
                        // exists.
                        string encryptedFile = Path.Combine(this.Storage.BarcodeReadingFeaturesFilesLocation, barcodeScannedEventArgs.Result + ".aes");

                        if (!selectByExtension)
                        {
                            this.Storage.FileLocation = encryptedFile;
                            this.Storage.ConfigurationType = DeviceConfigurationType.Encrypted;
                        }
                        else
                        {
                            string xmlFile = Path.Combine(this.Storage.BarcodeReadingFeaturesFilesLocation, barcodeScannedEventArgs.Result + ".xml");

                            bool xmlFileExists = File.Exists(xmlFile);
                            bool encryptedFileExists = File.Exists(encryptedFile);

                            // When both abc.xml and abc.aes exist the choice is ambiguous. The
                            // handler reports a failure, moves the step back to loading the
                            // feature list, and returns before setting Start or unsubscribing.
                            if (xmlFileExists && encryptedFileExists)
                            {
                                string message = Languages.Languages.PrefixWithErrorNumber(
                                    Languages.Resources.ComponentStrings.BarcodeScanning_FilesWithDifferentExtensionAreFound);

                                this.InvokeFailure(message, ActivitiesInterface.ExitCode.UnmanagedProblem);

                                this.Storage.SetCurrentStep(
                                    Enum.GetName(typeof(OpenFileActivityStep), OpenFileActivityStep.LoadFeatureListFromFile));

                                return;
                            }

                            // If only the .aes file exists the configuration is encrypted; if only
                            // the .xml file exists it is fixed.
                            if (encryptedFileExists)
                            {
                                this.SetConfigurationTypeAndFilePath(encryptedFile);
                            }
                            else
                            {
                                if (xmlFileExists)
                                {
                                    this.SetConfigurationTypeAndFilePath(xmlFile);
                                }
                                else
                                {
                                    // When neither file exists the failure is reported, but the
                                    // current step is not reset.
                                    string message = Languages.Languages.PrefixWithErrorNumber(
                                        Languages.Resources.ComponentStrings.BarcodeScanning_ScannedFileDoesNotExist);

                                    this.InvokeFailure(message, ActivitiesInterface.ExitCode.UnmanagedProblem);

                                    return;
                                }
                            }
                        }
                    }

                    // This line is reached only after a file path has been stored.
                    this.Storage.UserAction = ActivitiesInterface.UserAction.Start;
                    break;
                default:
                    this.Storage.UserAction = ActivitiesInterface.UserAction.Exit;
                    break;
            }

            this.ScanningService.BarcodeScanned -= this.BarcodeScanningServiceOnBarcodeScanned;
        }

        /// <summary>
        /// Each branch clears the location the other branch would set, so only one of the two paths
        /// is filled. WizardPageViewModel.FileLocation later picks between them by configuration
        /// type.
        /// </summary>
        protected void SetConfigurationTypeAndFilePath(string filePath)
        {
            // The comparison ignores case; any other extension falls through to the default
            // type with no path set.
            if (string.Equals(Path.GetExtension(filePath), ".xml", StringComparison.OrdinalIgnoreCase))
            {
                this.Storage.ConfigurationType = DeviceConfigurationType.Fixed;
                this.Storage.SingleShotSchedulerFileLocation = filePath;
                this.Storage.FileLocation = string.Empty;
            }
            else
            {
                if (string.Equals(Path.GetExtension(filePath), ".aes", StringComparison.OrdinalIgnoreCase))
                {
                    this.Storage.ConfigurationType = DeviceConfigurationType.Encrypted;
                    this.Storage.FileLocation = filePath;
                    this.Storage.SingleShotSchedulerFileLocation = string.Empty;
                }
                else
                {
                    this.Storage.ConfigurationType = default(DeviceConfigurationType);
                }
            }
        }

        /// <summary>
        /// The step is always named as loading the feature list, whatever the caller. The user
        /// action is left unchanged.
        /// </summary>
        protected void InvokeFailure(string logMessage, ActivitiesInterface.ExitCode exitCode)
        {
            this.Storage.LastExitCode = exitCode;
            this.Storage.StepAndGuiMessage = new Tuple<string, string>(
                Enum.GetName(typeof(OpenFileActivityStep), OpenFileActivityStep.LoadFeatureListFromFile), logMessage);
        }
    }
}
