using System;
using MultiOneWorkflowGUI.Resources;

namespace MultiOneWorkflowGUI.ViewModels
{
    /// <summary>
    /// The licence window: whether the licence is activated, shown before the program runs while it
    /// is not, and from the Help menu while the program runs. The licence library offers no way to
    /// activate from here, so the failure events are never raised.
    /// </summary>
    public class ActivationViewModel : ViewModel
    {
        private readonly LicenseBase _privileges;
        private readonly bool _beforeApplicationRuns;

        public ActivationViewModel(LicenseBase privileges, bool beforeApplicationRuns)
        {
            _privileges = privileges;
            _beforeApplicationRuns = beforeApplicationRuns;
        }

#pragma warning disable CS0067 // The views listen; activation, which would raise them, is not offered.
        public event EventHandler<MessageBoxEventArgs> ActivationFailed;

        public event EventHandler<MessageBoxEventArgs> InternetConnectionFailure;

        public event EventHandler<MessageBoxEventArgs> ForceCloseButtonClicked;
#pragma warning restore CS0067

        public string Title => _beforeApplicationRuns
            ? NonLocalizableStrings.ActivationViewModel_TitleBeforeApplicationRuns
            : NonLocalizableStrings.ActivationViewModel_TitleWhileApplicationRuns;

        public string ActivationStatus => _privileges.IsActivated
            ? NonLocalizableStrings.ActivationViewModel_Activated
            : NonLocalizableStrings.ActivationViewModel_NotActivated;
    }
}
