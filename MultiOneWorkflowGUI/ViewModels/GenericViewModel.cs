/*
 * Shared base for workflow step views. Its commands record the user's choice in
 * WorkflowStorage.UserAction (Ok, Retry or Skip) or flag a device as connected. Its read-only
 * properties derive feedback state and texts from the constructor arguments and the storage. Each
 * command handler passes its storage write to Utility.Threading.ThreadedExecution with the name
 * "SALE". Creating an instance plays a success or failure sound for Positive or Alert feedback.
 * The scanning constructor subscribes to barcode events and starts the scanner, except in
 * SingleFileOrFeatureIndex selection mode.
 */
namespace MultiOneWorkflowGUI.ViewModels
{
    using System;
    using ActivitiesInterface;
    using Languages;
    using MultiOneWorkflowGUI.Services;
    using MultiOneWorkflowGUI.Services.Views;
    using Utility;
    using WorkflowActivities.Storage;
    using WorkflowDataHandler;
    using WpfUtility.Commands;
    using System.Windows;
    using System.Windows.Input;

    public class GenericViewModel : ViewModel
    {
        private readonly string _statusText;
        private readonly Visibility _showTarget;

        /// <summary>
        /// Only the scanning constructor sets this. The other constructor leaves it null, and
        /// ShowOpenFileAction passes it on as it is.
        /// </summary>
        private readonly IFileSystemService _fileSystemService;

        public GenericViewModel(
            WorkflowStorage storage,
            ViewFeedbackType feedbackType,
            string statusText,
            Visibility showTarget = Visibility.Hidden)
            : base(storage)
        {
            this.FeedbackType = feedbackType;
            this._statusText = statusText;
            this._showTarget = showTarget;
            // This runs on every construction, including through the scanning constructor, where
            // None means no sound is played.
            this.PlayFeedbackSound(feedbackType);
        } 

        /// <summary>
        /// Chains to the main constructor with None and an empty status, so StatusText is empty and
        /// no sound plays.
        /// </summary>
        public GenericViewModel(WorkflowStorage storage, IFileSystemService fileSystemService, IScanningService scanningService)
            : this(storage, ViewFeedbackType.None, string.Empty)
        {
            this._fileSystemService = fileSystemService;
            this.ScanningService = scanningService;
            // In SingleFileOrFeatureIndex mode the scanner is neither subscribed nor started. In
            // every other mode the handler is attached before Start, so a scan reported as soon as
            // Start runs already has a handler.
            if (this.Storage.FeatureFileSelectionMode == FeatureFileSelectionMode.SingleFileOrFeatureIndex)
            {
                return;
            }
            scanningService.BarcodeScanned += this.BarcodeScanningServiceOnBarcodeScanned;
            scanningService.Start();
        }

        /// <summary>
        /// Each read of a command property builds a new RelayCommand.
        /// </summary>
        public ICommand OkCommand
        {
            get
            {
                return new RelayCommand(this.OkAction);
            }
        }

        public ICommand RetryCommand
        {
            get
            {
                return new RelayCommand(this.RetryAction);
            }
        }

        public ICommand SkipCommand
        {
            get
            {
                return new RelayCommand(this.SkipAction);
            }
        }

        public ICommand ProceedCommand
        {
            get
            {
                return new RelayCommand(this.ProceedAction);
            }
        }

        public ICommand ExitCommand
        {
            get
            {
                return new RelayCommand(o => Application.Current.Shutdown());
            }
        }

        public ICommand DeviceConnectedCommand
        {
            get
            {
                return new RelayCommand(this.DeviceConnectedAction);
            }
        }

        public ICommand ShowOpenFileCommand
        {
            get
            {
                // This yields null unless the selection mode is None, so in any other mode no
                // open-file command is bound.
                return this.Storage.FeatureFileSelectionMode == WorkflowActivities.Storage.FeatureFileSelectionMode.None
                    ? new RelayCommand(this.ShowOpenFileAction)
                    : null;
            }
        }

        public ViewFeedbackType FeedbackType { get; }

        public bool FeedbackTypePositive
        {
            get
            {
                return this.FeedbackType == ViewFeedbackType.Positive;
            }
        }

        public bool FeedbackVisible
        {
            get
            {
                // Feedback shows for Alert and Positive, and FeedbackTypePositive then tells the
                // two apart. None and any other value hide it.
                return this.FeedbackType == ViewFeedbackType.Alert || this.FeedbackType == ViewFeedbackType.Positive;
            }
        }

        public string ErrorMessage
        {
            get
            {
                return this.Storage.PrintableLastExitCode;
            }
        }

        public Visibility ShowTarget
        {
            get
            {
                return this._showTarget;
            }
        }

        public string ConnectedDeviceName
        {
            get
            {
                // Returns an empty string while ReadDevice is null, so the binding never receives
                // null.
                return this.Storage.ReadDevice == null ? string.Empty : this.Storage.ReadDevice.DisplayName;
            }
        }

        public string StatusText
        {
            get
            {
                return this._statusText;
            }
        }

        /// <summary>
        /// Both OK and Proceed end in UserAction.Ok. They differ only in which command invoked
        /// them.
        /// </summary>
        private void OkAction()
        {
            Utility.Threading.ThreadedExecution(this.Success, "SALE");
        }

        private void RetryAction()
        {
            // No Sound Required for retry
            Utility.Threading.ThreadedExecution(this.Retry, "SALE");
        }

        private void SkipAction()
        {
            // No Sound Required for skip
            Utility.Threading.ThreadedExecution(this.Skip, "SALE");
        }

        private void ProceedAction()
        {
            Utility.Threading.ThreadedExecution(this.Proceed, "SALE");
        }

        private void DeviceConnectedAction()
        {
            // No Sound Required for device connected
            Utility.Threading.ThreadedExecution(this.UserConfirmConnected, "SALE");
        }

        private void ShowOpenFileAction()
        {
            // A new selector is created on each call. It works on the shared storage and on the
            // file system service given to the scanning constructor, which is null after the other
            // constructor.
            new StorageFileSelector().SelectFileLocation(this.Storage, this._fileSystemService);
        }

        private void OkAction(object parameter)
        {
            this.OkAction();
        }

        private void RetryAction(object parameter)
        {
            this.RetryAction();
        }

        private void SkipAction(object parameter)
        {
            this.SkipAction();
        }

        private void ProceedAction(object parameter)
        {
            this.ProceedAction();
        }

        private void DeviceConnectedAction(object parameter)
        {
            this.DeviceConnectedAction();
        }

        private void ShowOpenFileAction(object parameter)
        {
            this.ShowOpenFileAction();
        }

        private void Success()
        {
            this.Storage.UserAction = UserAction.Ok;
        }

        private void Retry()
        {
            this.Storage.UserAction = UserAction.Retry;
        }

        private void Skip()
        {
            this.Storage.UserAction = UserAction.Skip;
        }

        private void Proceed()
        {
            this.Storage.UserAction = UserAction.Ok;
        }

        /// <summary>
        /// DeviceConnected is set before UserAction, so by the time Ok is written the flag already
        /// reads true.
        /// </summary>
        private void UserConfirmConnected()
        {
            this.Storage.DeviceConnected = true;
            this.Storage.UserAction = UserAction.Ok;
        }

        private void PlayFeedbackSound(ViewFeedbackType feedbackType)
        {
            // Null stands for no sound. Positive maps to true and Alert to false; every other type
            // returns early.
            bool? isPositiveFeedback = null;

            switch (feedbackType)
            {
                case ViewFeedbackType.Positive:
                    isPositiveFeedback = true;
                    break;
                case ViewFeedbackType.Alert:
                    isPositiveFeedback = false;
                    break;
            }
            
            if(isPositiveFeedback == null) { return;}

            // A new Sound is created per call, and the play is handed to ThreadedExecution in the
            // same way as the command writes.
            IMakeSound makeSound = new Sound();

            if (isPositiveFeedback.Value)
            {
                Utility.Threading.ThreadedExecution(() => makeSound.Success(), "SALE");
            }
            else
            {
                Utility.Threading.ThreadedExecution(() => makeSound.Failure(), "SALE");
            } 
        }
    }
}
