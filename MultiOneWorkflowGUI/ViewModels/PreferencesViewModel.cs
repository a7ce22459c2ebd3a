using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Input;
using Languages.Resources;
using MultiOneWorkflowGUI.ViewModels.Preferences;
using WorkflowActivities.Storage;
using WpfUtility.Commands;

namespace MultiOneWorkflowGUI.ViewModels
{
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Collects the preference tabs, saves them when OK is confirmed, and asks the view to show a
    /// restart prompt, report save errors and close.
    /// </summary>
    public class PreferencesViewModel : ViewModel
    {
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter", Justification = "Suppressed")]
        private readonly WorkflowStorage _storage;
        /// <summary>
        /// Holds every tab in creation order, so saving and change detection cover all tabs without
        /// naming each one.
        /// </summary>
        private readonly List<PreferencesTabItemGenericViewModel> _preferencesViewModels = new List<PreferencesTabItemGenericViewModel>();

        /// <summary>
        /// Initializes a new instance of the <see cref="PreferencesViewModel"/> class.
        /// </summary>
        /// <param name="storage">The storage container.</param>
        public PreferencesViewModel(WorkflowStorage storage)
        {
            _storage = storage;
            // Runs after the storage is assigned because every tab reads from that storage when it
            // is built.
            CreatePreferenceTabs();
        }

        /// <summary>
        /// Occurs when [request restart].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="MessageBoxEventArgs"/> instance containing the event data.</param>
        public event EventHandler<MessageBoxEventArgs> RequestRestart;

        /// <summary>
        /// Occurs when [save exception happened].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="MessageBoxEventArgs"/> instance containing the event data.</param>
        public event EventHandler<MessageBoxEventArgs> SaveExceptionHappened;

        /// <summary>
        /// Occurs when [request close].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        public event EventHandler RequestClose;

        /// <summary>
        /// Gets the OK command.
        /// </summary>
        /// <value>The OK command.</value>
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter", Justification = "Suppressed")]
        public ICommand OkCommand
        {
            get
            {
                // A new command object is created on each get, so a binding that reads the
                // property twice gets two separate instances.
                return new RelayCommand(OkCommmandExecute);
            }
        }

        /// <summary>
        /// Gets the cancel command.
        /// </summary>
        /// <value>The cancel command.</value>
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter", Justification = "Suppressed")]
        public ICommand CancelCommand
        {
            get
            {
                return new RelayCommand(CancelCommmandExecute);
            }
        }

        /// <summary>
        /// Gets the general preferences view model.
        /// </summary>
        /// <value>
        /// The general preferences view model.
        /// </value>
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter", Justification = "Suppressed")]
        public PreferencesTabItemGenericViewModel GeneralPreferencesViewModel { get; private set; }

        /// <summary>
        /// Gets the general FileLocationsPreferencesViewModel.
        /// </summary>
        /// <value>
        /// The FileLocationsPreferencesViewModel.
        /// </value>
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter", Justification = "Suppressed")]
        public PreferencesTabItemGenericViewModel FileLocationsPreferencesViewModel { get; private set; }

        /// <summary>
        /// Gets the general ConfigurationPreferencesViewModel.
        /// </summary>
        /// <value>
        /// The ConfigurationPreferencesViewModel.
        /// </value>
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter", Justification = "Suppressed")]
        public PreferencesTabItemGenericViewModel ConfigurationPreferencesViewModel { get; private set; }

        /// <summary>
        /// Gets the general LabelDataPreferencesViewModel.
        /// </summary>
        /// <value>
        /// The LabelDataPreferencesViewModel.
        /// </value>
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter", Justification = "Suppressed")]
        public PreferencesTabItemGenericViewModel LabelDataPreferencesViewModel { get; private set; }

        /// <summary>
        /// Gets the general BarcodeReadingPreferencesViewModel.
        /// </summary>
        /// <value>
        /// The BarcodeReadingPreferencesViewModel.
        /// </value>
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter", Justification = "Suppressed")]
        public PreferencesTabItemGenericViewModel BarcodeReadingPreferencesViewModel { get; private set; }

        /// <summary>
        /// Gets the general DataLoggingPreferencesViewModel.
        /// </summary>
        /// <value>
        /// The DataLoggingPreferencesViewModel.
        /// </value>
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter", Justification = "Suppressed")]
        public PreferencesTabItemGenericViewModel DataLoggingPreferencesViewModel { get; private set; }

        /// <summary>
        /// Gets a value indicating whether [restart required].
        /// </summary>
        /// <value><c>true</c> if [restart required]; otherwise, <c>false</c>.</value>
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter", Justification = "Suppressed")]
        [SuppressMessage("Microsoft.Design", "CA1020:AvoidNamespacesWithFewTypes", Justification = "Cannot be changed in a stylecop compliance update")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "Cannot be changed in a stylecop compliance update")]
        public bool RestartRequired
        {
            get
            {
                // A restart is needed only after OK is pressed and at least one tab reports
                // changes; with no changes, or before OK, this stays false.
                return _preferencesViewModels.Any(x => x.HasChanges) && OkButtonPressed;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Ok button has been pressed, and the settings stored.
        /// </summary>
        /// <value><c>true</c> if the Ok button was pressed; else <c>false</c>.</value>
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter", Justification = "Suppressed")]
        public bool OkButtonPressed { get; set; }

        /// <summary>
        /// Applies the preferences and requests the view to close.
        /// </summary>
        internal void SavePreferences()
        {
            // Every tab writes its values into storage before the single store save below, so the
            // file holds all tabs together.
            foreach (PreferencesTabItemGenericViewModel viewModel in _preferencesViewModels)
            {
                viewModel.SaveToStorage();
            }

            try 
            { 
                // A failure here is reported through SaveExceptionHappened rather than thrown, and
                // the dialog still closes afterwards.
                WorkflowSettingsStore.Save();
                // the preferences has now been saved, so it is no longer failed to load
                _storage.UserPreferencesLoadFailure = false;
            }
            catch (Exception)
            {
                var handler = SaveExceptionHappened;
                // With no subscriber the save error is dropped silently.
                if (handler != null)
                {
                    handler(this, new MessageBoxEventArgs(WorkflowStrings.PreferencesViewModel_Error, WorkflowStrings.PreferencesViewModel_Error_SavingPreferences, null, MessageBoxButtons.OK));
                }
            } 

            // Runs on both success and failure, so the view closes either way.
            OnRequestClose();
        }

        /// <summary>
        /// Creates the preference tab view models.
        /// </summary>
        private void CreatePreferenceTabs()
        {
            // Each property is set before being added, so the named property and the list entry
            // refer to the same tab instance.
            GeneralPreferencesViewModel = new LanguagePreferencesViewModel(_storage);
            _preferencesViewModels.Add(GeneralPreferencesViewModel);
            FileLocationsPreferencesViewModel = new FileLocationsViewModel(_storage);
            _preferencesViewModels.Add(FileLocationsPreferencesViewModel);
            ConfigurationPreferencesViewModel = new WorkflowOptionsViewModel(_storage);
            _preferencesViewModels.Add(ConfigurationPreferencesViewModel);
            LabelDataPreferencesViewModel = new LabelPrintingPreferencesViewModel(_storage);
            _preferencesViewModels.Add(LabelDataPreferencesViewModel);
            BarcodeReadingPreferencesViewModel = new BarcodeReadingViewModel(_storage);
            _preferencesViewModels.Add(BarcodeReadingPreferencesViewModel);
            DataLoggingPreferencesViewModel = new DataLoggingViewModel(_storage);
            _preferencesViewModels.Add(DataLoggingPreferencesViewModel);
        }

        /// <summary>
        /// Shows a dialog warning about restarting the application, if preferences have been changed;
        /// otherwise saves the preferences.
        /// </summary>
        private void OkCommmandExecute()
        {
            // Set first because RestartRequired only reports true once OK has been pressed.
            OkButtonPressed = true;

            if (RestartRequired)
            {
                // Saving is deferred to OnRestartDialogResult, so nothing is stored until the user
                // answers the prompt.
                ShowRestartDialog();
                return;
            }

            SavePreferences();
        }

        /// <summary>
        /// Handles the answer of the restart dialog.
        /// </summary>
        /// <param name="result">The dialog result.</param>
        private void OnRestartDialogResult(DialogResult result)
        {
            if (result == DialogResult.OK)
            {
                // Set again so the state is correct for this path even if another call reset it
                // between the prompt and the answer.
                OkButtonPressed = true;
                SavePreferences();
                return;
            }

            // Cancelling the prompt resets the flag so RestartRequired reads false again; nothing
            // is saved and the dialog stays open.
            OkButtonPressed = false;
        }

        /// <summary>
        /// Asks the view to show the restart dialog.
        /// </summary>
        private void ShowRestartDialog()
        {
            var handler = RequestRestart;
            // If the view has not subscribed, no prompt is shown and OK does nothing, because the
            // save waits on the dialog answer.
            if (handler == null)
            {
                return;
            }

            // The callback lets the view report the user's choice back; only DialogResult.OK leads
            // to a save.
            handler(this, new MessageBoxEventArgs(WorkflowStrings.PreferencesView_RestartDialog_Title, WorkflowStrings.PreferencesView_RestartDialog_Text, OnRestartDialogResult, MessageBoxButtons.OKCancel));
        }

        /// <summary>
        /// Requests the view to close.
        /// </summary>
        private void OnRequestClose()
        {
            var handler = RequestClose;
            // Without a subscriber the close request is ignored.
            if (handler == null)
            {
                return;
            }

            handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Executes the OK command.
        /// </summary>
        private void OkCommmandExecute(object parameter)
        {
            // The command parameter is ignored; both OK paths run the same logic.
            OkCommmandExecute();
        }

        /// <summary>
        /// Executes the cancel command.
        /// </summary>
        private void CancelCommmandExecute(object parameter)
        {
            // Cancel closes without calling SaveToStorage, so tab edits are never written to
            // storage.
            OnRequestClose();
        }
    }
}
