using MultiOneWorkflowGUI.Resources;
using MultiOneWorkflowGUI.ViewModels.Preferences;
using System.Collections.Generic;
using WorkflowActivities.Storage;

/// <summary>
/// Tab item for adjusting general setting
/// </summary>
internal class LanguagePreferencesViewModel : PreferencesTabItemGenericViewModel
{
    /// <summary>
    ///     Backing field for <see cref="SelectedLanguage"/>
    /// </summary>
    private string _selectedLanguage;

    /// <summary>
    /// Create a new general view model
    /// </summary>
    /// <param name="storage">GUI access to the workflow storage object</param>
    public LanguagePreferencesViewModel(WorkflowStorage storage)
        : base(storage)
    {
        // Writes the backing field directly so the setter's HasChanges logic is skipped, leaving
        // HasChanges as true from the base constructor.
        _selectedLanguage = storage.SelectedLanguage;
        // StartMaximized is read from the settings store, not from the workflow storage, and
        // SaveToStorage writes it back only to the settings store.
        StartMaximized = WorkflowSettingsStore.Current.StartMaximized;
    }

    /// <summary>
    /// The current selected language
    /// </summary>
    public string SelectedLanguage 
    { 
        get
        {
            return _selectedLanguage;
        }
        set
        {
            // Prevent saving language if it was not changed
            if(_selectedLanguage != value)
            {
                _selectedLanguage = value;
                // HasChanges becomes false when the user returns to the language already held in
                // storage. For example, choosing another language and then choosing the stored one
                // again resets it to false.
                HasChanges = Storage.SelectedLanguage != SelectedLanguage;
            }
        }
    }

    /// <summary>
    ///  Indicates whether the GUI should start maximized
    /// </summary>
    public bool StartMaximized { get; set; }

    /// <summary>
    /// All supported languages listed as DisplayText: CultureName
    /// </summary>
    public Dictionary<string, string> SupportedLanguages
    {
        get
        {
            // A new dictionary is built on every read. The keys are display texts and the values
            // are culture names, so display texts must be unique.
            return new Dictionary<string, string>() 
            { 
                { NonLocalizableStrings.PreferencesViewModel_Languages_Chinese, NonLocalizableStrings.PreferencesViewModel_Languages_Chinese_Culture },
                { NonLocalizableStrings.PreferencesViewModel_Languages_English, NonLocalizableStrings.PreferencesViewModel_Languages_English_Culture },
                { NonLocalizableStrings.PreferencesViewModel_Languages_German, NonLocalizableStrings.PreferencesViewModel_Languages_German_Culture },
                { NonLocalizableStrings.PreferencesViewModel_Languages_Spanish, NonLocalizableStrings.PreferencesViewModel_Languages_Spanish_Culture }
            };
        }
    }

    /// <summary>
    /// Updates the current settings
    /// </summary>
    internal override void SaveToStorage()
    {
        Storage.SelectedLanguage = SelectedLanguage;
        WorkflowSettingsStore.Current.SelectedLanguage = SelectedLanguage;
        WorkflowSettingsStore.Current.StartMaximized = StartMaximized;
    }
}
