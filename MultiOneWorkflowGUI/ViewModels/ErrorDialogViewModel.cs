/*
 * Backs an error dialog that shows a log file's text, lets the user open that file with its
 * default program, and toggles the window between a compact and an expanded height. The log text
 * is read once, in the constructor. If the path is null, empty or points to no file, Message and
 * LogLocation stay empty strings. Closing is signalled through the static RequestClose event with
 * a null sender, so listeners subscribe on the class rather than on an instance.
 */
using System;
using System.IO;
using Languages;
using Languages.Resources;
using Utility;
using WpfUtility.Commands;

namespace MultiOneWorkflowGUI.ViewModels
{
    public class ErrorDialogViewModel : ViewModel
    {
        /// <summary>
        /// These are the two heights ToggleExpanded switches WindowHeight between: ORIGINAL while
        /// collapsed and EXPANDED while the log is shown.
        /// </summary>
        private const int ORIGINAL_HEIGHT = 230;
        private const int EXPANDED_HEIGHT = 450;

        public ErrorDialogViewModel(string logLocation)
        {
            // The existence check means a missing log leaves Message and LogLocation at their
            // empty defaults instead of throwing from ReadAllText.
            if (!string.IsNullOrEmpty(logLocation) && File.Exists(logLocation))
            {
                Message = File.ReadAllText(logLocation);
                LogLocation = logLocation;
            }

            // The dialog starts collapsed with a Show button. These lines set the backing fields
            // directly, so no PropertyChanged is raised here.
            this._windowHeight = ORIGINAL_HEIGHT;
            this._expandLogButtonText = ComponentStrings.Generic_Button_Show;
        }

        public string Message { get; } = string.Empty;

        public string LogLocation { get; } = string.Empty;

        public static event EventHandler RequestClose;

        private bool _expanded;

        private int _windowHeight;

        public int WindowHeight
        {
            get { return this._windowHeight; }
            set
            {
                // Returning on an equal value avoids a PropertyChanged notification when nothing
                // changed.
                if (this._windowHeight == value)
                {
                    return;
                }

                this._windowHeight = value;
                this.InvokePropertyChanged("WindowHeight");
            }
        }

        private string _expandLogButtonText;

        public string ExpandLogButtonText
        {
            get { return this._expandLogButtonText; }
            set
            {
                if (this._expandLogButtonText == value)
                {
                    return;
                }
                _expandLogButtonText = value;
                this.InvokePropertyChanged("ExpandLogButtonText");
            }
        }

        public System.Windows.Input.ICommand CloseCommand
        {
            get
            {
                return new RelayCommand(this.CloseAction);
            }
        }

        public System.Windows.Input.ICommand OpenLogCommand
        {
            get
            {
                return new RelayCommand(this.OpenLogAction);
            }
        }

        public System.Windows.Input.ICommand ExpandCommand
        {
            get
            {
                return new RelayCommand(this.ExpandAction);
            }
        }

        /// <summary>
        /// Each call flips _expanded and derives both the height and the button text from it. The
        /// first call gives true, 450 and Hide; the second gives false, 230 and Show.
        /// </summary>
        private void ToggleExpanded()
        {
            this._expanded = !this._expanded;
            this.WindowHeight = this._expanded ? EXPANDED_HEIGHT : ORIGINAL_HEIGHT;

            this.ExpandLogButtonText = this._expanded ? ComponentStrings.Generic_Button_Hide : ComponentStrings.Generic_Button_Show;
        }

        private void OpenLogAction()
        {
            // This is re-checked at click time because the file may have been removed since the
            // constructor read it.
            if (string.IsNullOrEmpty(LogLocation) || !File.Exists(LogLocation))
            {
                return;
            }

            try
            {
                Process.StartProcess(this.LogLocation);
            }
            // Declaring as general exception here. The file exists check is done above,
            // and the process.start only wants an existing file path.
            catch (Exception)
            {
                // We will just swallow the exception.
            }
        }

        private void RaiseRequestClose()
        {
            // Copying the event to a local before the null check keeps an unsubscribe between the
            // check and the call from leaving a null handler to invoke.
            EventHandler handler = RequestClose;
            if (handler == null)
            {
                return;
            }
            handler(null, EventArgs.Empty);
        }

        private void CloseAction(object parameter)
        {
            this.RaiseRequestClose();
        }

        private void OpenLogAction(object parameter)
        {
            this.OpenLogAction();
        }

        private void ExpandAction(object parameter)
        {
            this.ToggleExpanded();
        }
    }
}
