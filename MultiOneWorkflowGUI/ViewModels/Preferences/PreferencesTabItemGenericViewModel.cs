using WorkflowActivities.Storage;

namespace MultiOneWorkflowGUI.ViewModels.Preferences
{
    /// <summary>
    /// Generic view model for a tabitem in the preferences
    /// </summary>
    public abstract class PreferencesTabItemGenericViewModel : ViewModel
    {
        /// <summary>
        /// Backing field for <see cref="HasChanges"/>
        /// </summary>
        private bool _hasChanges;

        /// <summary>
        /// Create a new Preferences tab item view model
        /// </summary>
        /// <param name="storage">GUI access to the workflow storage object</param>
        protected PreferencesTabItemGenericViewModel(WorkflowStorage storage)
        {
            Storage = storage;
            // Every tab starts out as changed, so SaveToStorage runs for it unless a subclass
            // clears the flag.
            HasChanges = true;
        }

        /// <summary>
        /// Indicates whether this tabitem has changes to be saved
        /// </summary>
        internal bool HasChanges
        {
            get
            {
                return _hasChanges;
            }
            set
            {
                _hasChanges = value;
            }
        }

        /// <summary>
        /// Updates the current settings
        /// </summary>
        internal abstract void SaveToStorage();
    }
}
