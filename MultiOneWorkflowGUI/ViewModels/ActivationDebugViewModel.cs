/*
 * Backs a debug dialog that shows whether a license grants every feature-operation privilege and,
 * on OK, requests every pair through a privileges gateway. The constructor sets the initial flag,
 * and the bound property can change it before OK runs.
 */
using System;
using System.Windows.Input;
using PrivilegesWrapper;
using WpfUtility.Commands;

namespace MultiOneWorkflowGUI.ViewModels
{
    public class ActivationDebugViewModel
    {
        private readonly PrivilegesGateway _debugLicense;
        private bool _allPrivilegesChecked;

        // ReSharper disable once UnusedMember.Local
        internal ActivationDebugViewModel(LicenseBase privileges)
        {
            _debugLicense = new PrivilegesGateway();
            // Starts true and ANDs in each combination, so a single missing privilege makes it
            // false; if either enum had no values, it would stay true.
            var allPrivilegesChecked = true;
            foreach (var feature in (Feature[]) Enum.GetValues(typeof (Feature)))
                foreach (var operation in (FeatureOperation[]) Enum.GetValues(typeof (FeatureOperation)))
                    allPrivilegesChecked &= privileges.HasPrivilege(feature, operation);

            _allPrivilegesChecked = allPrivilegesChecked;
        }

        public bool AllPrivilegesEnabled
        {
            get { return _allPrivilegesChecked; }
            set { _allPrivilegesChecked = value; }
        }

        public ICommand OkCommand
        {
            // Each read builds a new command that wraps the parameter-taking OnOk.
            get { return new RelayCommand(new Action<object>(OnOk)); }
        }

        private void OnOk()
        {
            // Update the license state when the OK button is clicked
            if (_allPrivilegesChecked)
            {
                foreach (var feature in (Feature[]) Enum.GetValues(typeof (Feature)))
                foreach (var operation in (FeatureOperation[]) Enum.GetValues(typeof (FeatureOperation)))
                    _debugLicense.RequestFeature(operation, feature);
                // Runs only after every feature has been requested for every operation.
                _debugLicense.ReleaseAll();
            }
        }

        private void OnOk(object parameter)
        {
            OnOk();
        }
    }
}
