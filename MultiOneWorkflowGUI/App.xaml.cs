using System.Globalization;
using System.Windows;
using ActivitiesExecutor;
using CommLayer;
using MultiOneWorkflowGUI.Factories;
using MultiOneWorkflowGUI.Resources;
using MultiOneWorkflowGUI.Services;
using MultiOneWorkflowGUI.ViewModels;
using MultiOneWorkflowGUI.Views;
using PrivilegesWrapper;
using Utility;

namespace MultiOneWorkflowGUI
{
    /// <summary>
    /// The desktop program's start: the trial and licence checks, then the main window and the
    /// workflow engine. The program ends when the main window closes (MainViewModel.Exit).
    /// </summary>
    public partial class App : Application
    {
        private LicenseManager _license;
        private Executor _executor;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            LicenseManager.CreateWorkflowLicense();
            _license = new LicenseManager();
            if (!MayStart())
            {
                Shutdown();
                return;
            }

            var storage = new WorkflowStorageFactory().GetWorkflowStorage();
            WorkflowSettingsStore.ApplyTo(storage);
            var fileSystemService = new FileSelectionService();
            var scanningService = new BarcodeScanningService();
            var pageViewBuilder = new PageViewBuilder(storage, new PageBuilderFactory(storage, fileSystemService, scanningService), scanningService);
            var viewModel = new MainViewModel(storage, fileSystemService, pageViewBuilder, _license);
            var view = new MainView { ViewModel = viewModel, DataContext = viewModel, WindowState = viewModel.DesiredWindowState };
            viewModel.FileExceptionRaised += view.ShowMessageBox;
            viewModel.RestartRequested += (sender, args) => Restart();
            MainWindow = view;
            view.Show();

            // The connection the saved preferences name, or the one found, before the engine is
            // built for its kind of interface.
            storage.CommunicationManager = new CommunicationManager();
            new ConnectionSettingsCoordinator().EditConnectionSettings(storage);

            _executor = new WorkflowExecutorFactory().GetExecutor(storage, true);
            _executor.Start();
        }

        /// <summary>
        /// Ends the activity the engine runs, whose thread would keep the process alive.
        /// </summary>
        protected override void OnExit(ExitEventArgs e)
        {
            _executor?.Shutdown();
            base.OnExit(e);
        }

        /// <summary>
        /// The trial and licence checks: a trial past its end, an invalid key or a licence that is
        /// still not activated after the licence window closes end the program before it starts.
        /// </summary>
        private bool MayStart()
        {
            string title = AssemblyInfo.GetApplicationTitle();
            if (AssemblyInfo.GetTimeBomb())
            {
                string end = AssemblyInfo.EndOfTrialPeriod().ToString("d", CultureInfo.CurrentCulture);
                if (!AssemblyInfo.WithinTrialPeriod())
                {
                    MessageBox.Show(string.Format(NonLocalizableStrings.App_TrialPeriodExpired, end), title);
                    return false;
                }

                MessageBox.Show(string.Format(NonLocalizableStrings.App_TrialPeriodWarning, end), title);
            }

            if (_license.CheckLicenseGenuine(false) == GenuineCheckResult.InvalidProductKey)
            {
                MessageBox.Show(NonLocalizableStrings.App_KeyInvalidError, NonLocalizableStrings.App_KeyInvalidErrorTitle);
                return false;
            }

            if (!_license.IsActivated)
            {
                var viewModel = new ActivationViewModel(_license, true);
                var view = new ActivationView { DataContext = viewModel, Title = viewModel.Title };
                viewModel.ActivationFailed += view.ShowMessageBox;
                viewModel.InternetConnectionFailure += view.ShowMessageBox;
                viewModel.ForceCloseButtonClicked += view.ShowMessageBox;
                view.ShowDialog();
            }

            return _license.IsActivated;
        }

        /// <summary>
        /// Starts the program anew and ends this one.
        /// </summary>
        private void Restart()
        {
            System.Diagnostics.Process.Start(ResourceAssembly.Location);
            Shutdown();
        }
    }
}
