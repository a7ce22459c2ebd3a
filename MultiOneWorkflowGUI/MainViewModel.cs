/*
 * Acts as the main window's view model. It follows the workflow step held in storage, swaps the
 * displayed page to match it, and works out which menus are enabled. It also opens the help,
 * settings, about and activation dialogs and keeps the connection status bar current. Status
 * updates come through a chain of subscriptions: storage announces a new communication manager,
 * and the manager announces a new protocol type. The handler for that type then reports status
 * changes, and `_currentCommType` records which handler is currently subscribed.
 * `UnsubscribeHandlers` detaches that chain on exit or restart.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using CommLayer;
using CommLayerInterface;
using WorkflowDataHandler;
using Languages.Resources;
using WorkflowActivities.Storage;
using WpfUtility.Commands;
using MultiOneWorkflowGUI.ViewModels;
using MultiOneWorkflowGUI.Views;
using MultiOneWorkflowGUI.Models;
using MultiOneWorkflowGUI.Services;
using Utility;
using Resources = MultiOneWorkflowGUI.Properties.Resources;

internal class MainViewModel : ViewModel
{
    /// <summary>
    /// Frees the GDI bitmap handle that `GetHbitmap` creates in `UpdateStatusBar`; without it each
    /// status refresh would leave one handle behind.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("gdi32.dll")]
    private static extern bool DeleteObject(IntPtr hObject);

    #region Member Variables

    private readonly IFileSystemService _fileSystemService;
    private readonly PageViewBuilder _pageViewBuilder;
    private readonly LicenseBase _privileges;

    /// <summary>
    /// The step last acted on, so `StorageChanged_Handler` can ignore storage changes that leave
    /// the step as it was.
    /// </summary>
    private Step _currentStep;
    private UserControl _currentPage;

    /// <summary>
    /// The protocol whose handler currently has `CommunicationHandler_ConnectionStatusChanged`
    /// attached; `None` means no handler has it.
    /// </summary>
    CommType _currentCommType = CommType.None;

    #endregion

    /// <summary>
    /// Subscribes to storage at once, so step and manager changes that happen after construction
    /// reach this instance until `UnsubscribeHandlers` runs.
    /// </summary>
    internal MainViewModel(WorkflowStorage storage, IFileSystemService fileSystemService, PageViewBuilder pageViewBuilder, LicenseBase privileges) : base(storage)
    {
        _fileSystemService = fileSystemService;
        _pageViewBuilder = pageViewBuilder;
        _privileges = privileges;
        storage.StorageChangedEvent += StorageChanged_Handler;
        storage.CommunicationManagerChangedEvent += CommunicationManagerChanged_Handler;
    }

    #region Events

    public event EventHandler RestartRequested;

    public event EventHandler<MessageBoxEventArgs> FileExceptionRaised;

    #endregion

    #region Properties

    public WindowState DesiredWindowState
    {
        get
        {
            // Any setting value other than true gives a normal window.
            if (WorkflowSettingsStore.Current.StartMaximized == true)
            {
                return WindowState.Maximized;
            }
            else
            {
                return WindowState.Normal;
            }
        }
    }

    public UserControl CurrentPage
    {
        get
        {
            return _currentPage;
        }

        private set
        {
            // A null page is ignored, so the previous page stays shown and no change notification
            // is raised.
            if (value != null)
            {
                _currentPage = value;
                InvokePropertyChanged("CurrentPage");
            }
        }
    }

    public bool OpenFileMenuEnabled
    {
        get
        {
            // Only the start page and open-file steps allow opening a file.
            return Step.StartPage == Storage.CurrentStep ||
                Step.OpenFile == Storage.CurrentStep;
        }
    }

    public bool ConnectionSettingsMenuEnabled
    {
        get
        {
            // The list is rebuilt on every read; for example `SelectPrinter` gives false here but
            // true for `PreferencesMenuEnabled`.
            var list = new List<Step>
            {
                Step.StartPage, Step.OpenFile, Step.SelectBatchPrinter, Step.ConnectPrinter, Step.JobComplete
            };
            return list.Contains(Storage.CurrentStep);
        }
    }

    public bool PreferencesMenuEnabled
    {
        get
        {
            var list = new List<Step>
        {
            Step.StartPage, Step.OpenFile, Step.SelectBatchPrinter, Step.ConnectPrinter, Step.SelectPrinter,
            Step.SetupPrinter
        };
            return list.Contains(Storage.CurrentStep);
        }
    }

    /// <summary>
    /// This and the next two properties are set only by `UpdateStatusBar`, which raises their
    /// change notifications itself because the setters do not.
    /// </summary>
    public string ConnectionStatusToolTip { get; private set; }

    public string SelectedProtocol { get; private set; }

    public BitmapSource ConnectionIcon { get; private set; }

    public bool AboutMenuEnabled
    {
        get
        {
            return Storage.CurrentStep == Step.JobComplete || Storage.CurrentStep == Step.JobCanceled;
        }
    }

    public bool UserSoftwareKeyEnabled
    {
        get
        {
            // Whether the user software key option is shown comes from `AssemblyInfo`, not from
            // the current step.
            return AssemblyInfo.GetUserSoftwareKey();
        }
    }
    #endregion

    #region Commands
    /// <summary>
    /// Each command getter returns a fresh `RelayCommand` on every read, wrapping the
    /// object-parameter overload of the matching execute method.
    /// </summary>
    public ICommand ShowUserManualCommand
    {
        get
        {
            return new RelayCommand(ExecuteShowUserManual);
        }
    }

    public ICommand ShowQuickGuideCommand
    {
        get
        {
            return new RelayCommand(ExecuteShowQuickGuide);
        }
    }

    public ICommand ShowOpenFileCommand
    {
        get
        {
            return new RelayCommand(ExecuteShowOpenFile);
        }
    }

    public ICommand ShowAboutCommand
    {
        get
        {
            return new RelayCommand(ExecuteShowAbout);
        }
    }

    public ICommand ShowThirdPartyComponentsCommand
    {
        get
        {
            return new RelayCommand(ExecuteShowThirdPartyComponents);
        }
    }

    public ICommand ShowActivationCommand
    {
        get
        {
            return new RelayCommand(ExecuteActivation);
        }
    }

    public ICommand ExitCommand
    {
        get
        {
            return new RelayCommand(ExecuteExit);
        }
    }

    public ICommand ShowConnectionSettingsCommand
    {
        get
        {
            return new RelayCommand(ExecuteConnectionSettings);
        }
    }

    public ICommand ShowPreferencesCommand
    {
        get
        {
            return new RelayCommand(ExecutePreferences);
        }
    }

    /// <summary>
    /// Shuts the application down first and then detaches the storage and communication
    /// subscriptions.
    /// </summary>
    internal void Exit()
    {
        Application.Current.Shutdown();
        UnsubscribeHandlers();
    }

    void UnsubscribeHandlers()
    {
        // Without a manager, only the two storage subscriptions are removed.
        if (Storage.CommunicationManager != null)
        {
            // Detaches from the handler recorded in `_currentCommType`, which is the one that was
            // subscribed, and not necessarily the manager's current type.
            if (_currentCommType != CommType.None)
            {
                Storage.CommunicationManager.GetCommunicationHandler(_currentCommType).ConnectionStatusChanged -=
                CommunicationHandler_ConnectionStatusChanged;
            }
            Storage.CommunicationManager.CommunicationTypeChanged -= CommunicationManager_CommunicationTypeChanged;

        }
        Storage.StorageChangedEvent -= StorageChanged_Handler;
        Storage.CommunicationManagerChangedEvent -= CommunicationManagerChanged_Handler;
    }

    /// <summary>
    /// A missing file and a Win32 failure are turned into message-box requests through
    /// `FileExceptionRaised`; any other exception passes up to the caller.
    /// </summary>
    void OpenDocument(string path)
    {
        try
        {
            Process.StartProcess(path);
        }
        catch (FileNotFoundException)
        {
            RaiseFileExceptionRaised(new MessageBoxEventArgs(
                WorkflowStrings.MainViewModel_DocumentMissing,
                WorkflowStrings.MainViewModel_DocumentNotFound,
                null,
                System.Windows.Forms.MessageBoxButtons.OK));
        }
        catch (Win32Exception)
        {
            RaiseFileExceptionRaised(new MessageBoxEventArgs(
                WorkflowStrings.MainViewModel_UnableToOpenDocument,
                WorkflowStrings.MainViewModel_UnableToOpenDocumentNoPDFReader,
                null,
                System.Windows.Forms.MessageBoxButtons.OK
                ));
        }
    }

    void ExecuteShowUserManual()
    {
        // The document is looked for beside the executing assembly, using the file name stored in
        // the resources.
        string path = Directory.GetParent(Assembly.GetExecutingAssembly().Location).ToString();
        path = Path.Combine(path, Resources.UserManualFileName);
        OpenDocument(path);
    }
    void ExecuteShowQuickGuide()
    {
        string path = Directory.GetParent(Assembly.GetExecutingAssembly().Location).ToString();
        path = Path.Combine(path, Resources.QuickGuideFileName);
        OpenDocument(path);
    }
    void ExecuteShowThirdPartyComponents()
    {
        // Shown modally, owned by the main window.
        var view = new ThirdPartyComponentsView()
        {
            Owner = Application.Current.MainWindow
        };
        view.ShowDialog();
    }

    void ExecuteConnectionSettings()
    {
        ConnectionSettingsViewModel viewmodel = new ConnectionSettingsViewModel(Storage);
        ConnectionSettingsView view = new ConnectionSettingsView();
        // Save errors from the view model are shown by the view, and `RequestClose` closes it;
        // `ShowDialog` blocks until then.
        viewmodel.SaveExceptionHappened += view.ShowMessageBox;
        ConnectionSettingsViewModel.RequestClose += (s, e) => { view.Close(); };
        view.Owner = Application.Current.MainWindow;
        view.DataContext = viewmodel;
        view.ShowDialog();
    }
    /// <summary>
    /// When storage gets a new manager, this handler listens for its protocol changes and refreshes
    /// the status bar; a null manager is left alone.
    /// </summary>
    void CommunicationManagerChanged_Handler(object sender, EventArgs eventArgs)
    {
        if (Storage.CommunicationManager != null)
        {
            Storage.CommunicationManager.CommunicationTypeChanged
                += CommunicationManager_CommunicationTypeChanged;
            UiDispatcher.Invoke(UpdateStatusBar);
        }
    }
    /// <summary>
    /// Moves the status subscription from the old handler to the new one. For example, switching
    /// from protocol A to B detaches from A's handler, records B, then attaches to B's handler.
    /// Detaching first keeps A's status changes from refreshing the bar after the switch.
    /// </summary>
    void CommunicationManager_CommunicationTypeChanged(object sender, EventArgs eventArgs)
    {
        if (_currentCommType != CommType.None)
        {
            Storage.CommunicationManager.GetCommunicationHandler(_currentCommType).ConnectionStatusChanged -=
            CommunicationHandler_ConnectionStatusChanged;
        }
        _currentCommType = Storage.CommunicationManager.CurrentCommType;
        Storage.CommunicationManager.GetCommunicationHandler(_currentCommType).ConnectionStatusChanged +=
            CommunicationHandler_ConnectionStatusChanged;
        UiDispatcher.Invoke(UpdateStatusBar);
    }

    /// <summary>
    /// Every status-bar refresh in this class goes through `UiDispatcher`, whichever thread raised
    /// the event.
    /// </summary>
    void CommunicationHandler_ConnectionStatusChanged(object sender, ConnectionEventArgs connectionEventArgs)
    {
        UiDispatcher.Invoke(UpdateStatusBar);
    }

    void ExecuteShowAbout()
    {
        // An empty or null application unique id from the current protocol's handler is taken as
        // no hardware answering, so the About dialog hides its hardware rows.
        bool hideHardwareInformation = string.IsNullOrEmpty(Storage.CommunicationManager.GetCommunicationHandler(Storage.CommunicationManager.CurrentCommType).GetApplicationUniqueId());
        var view = new AboutView(hideHardwareInformation)
        {
            Owner = Application.Current.MainWindow
        };
        // The about view model reads from the handler of the protocol that is current when the
        // dialog opens.
        AboutViewModel viewmodel = new AboutViewModel(new ApplicationInformation(), Storage.CommunicationManager.GetCommunicationHandler(Storage.CommunicationManager.CurrentCommType));
        view.DataContext = viewmodel;
        view.ShowDialog();
    }

    void ExecutePreferences()
    {
        PreferencesViewModel viewmodel = new PreferencesViewModel(Storage);
        PreferencesView view = new PreferencesView();
        // Restart prompts and save errors are shown by the view; `RestartRequired` is read only
        // after the modal dialog has closed.
        viewmodel.RequestRestart += view.ShowMessageBox;
        viewmodel.RequestClose += (sender, args) => { view.Close(); };
        viewmodel.SaveExceptionHappened += view.ShowMessageBox;
        view.Owner = Application.Current.MainWindow;
        view.DataContext = viewmodel;
        view.ShowDialog();

        if (viewmodel.RestartRequired)
        {
            RequestRestart();
        }

    }

    void ExecuteActivation()
    {
        ActivationView view = new ActivationView();
        // The dialog's failures and forced close are all shown as message boxes by the view.
        ActivationViewModel viewModel = new ActivationViewModel(_privileges, false);
        viewModel.ActivationFailed += view.ShowMessageBox;
        viewModel.InternetConnectionFailure += view.ShowMessageBox;
        viewModel.ForceCloseButtonClicked += view.ShowMessageBox;
        view.DataContext = viewModel;
        view.Owner = Application.Current.MainWindow;
        view.ShowDialog();
        // If the product is still not activated when the dialog closes, the application exits; the
        // `return` keeps a restart from also being requested.
        if (!_privileges.IsActivated)
        {
            Exit();
            return;
        }
        if (_privileges.IsRestartRequired)
        {
            RequestRestart();
        }
    }

    /// <summary>
    /// Rebuilds the connection icon, tooltip and protocol name from the current handler's status.
    /// It does nothing when there is no manager or the communication type is `None`.
    /// </summary>
    void UpdateStatusBar()
    {
        if (Storage.CommunicationManager == null)
        {
            return;
        }
        if (Storage.CommunicationType == CommType.None)
        {
            return;
        }

        // This uses `Storage.CommunicationType` rather than `_currentCommType` to pick the
        // handler.
        ConnectionStatus status = Storage.CommunicationManager.GetCommunicationHandler(Storage.CommunicationType).GetConnectionStatus();

        BitmapSource connectionIcon;
        IntPtr hBitmap;
        string connectionStatusToolTip;
        string connectedInterface = status.ConnectedInterface;
        string connectedPort = status.ConnectedPort;
        InterfaceConnectionStatus interfaceConnectionStatus;
        string selectedProtocol = ProtocolNames.GetProtocolName(Storage.CommunicationType);

        interfaceConnectionStatus = status.InterfaceConnectionStatus;
        // These three statuses get the connected icon and text; every other status gets the
        // not-connected pair.
        if (interfaceConnectionStatus == InterfaceConnectionStatus.NoPortMatch ||
            interfaceConnectionStatus == InterfaceConnectionStatus.VersionMisMatch ||
            interfaceConnectionStatus == InterfaceConnectionStatus.ReadyToBoot
            )
        {
            connectionIcon = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                            hBitmap = Resources.ConnectedIcon.GetHbitmap(),
                            IntPtr.Zero,
                            Int32Rect.Empty,
                            BitmapSizeOptions.FromEmptyOptions());
            connectionStatusToolTip = WorkflowStrings.MainViewModel_Connected;
        }
        else
        {
            connectionIcon = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                            hBitmap = Resources.NotConnectedIcon.GetHbitmap(),
                            IntPtr.Zero,
                            Int32Rect.Empty,
                            BitmapSizeOptions.FromEmptyOptions());
            connectionStatusToolTip = WorkflowStrings.MainViewModel_NotConnected;
        }
        // The bitmap source holds its own copy, so the GDI bitmap is released here.
        DeleteObject(hBitmap);
        // With interface "USB" and port "COM3", the status text is followed by " (USB, COM3)";
        // with neither, the tooltip is the status text alone.
        connectionStatusToolTip += (string.IsNullOrEmpty(connectedInterface) ? string.Empty : " (" + connectedInterface) +
                                   (string.IsNullOrEmpty(connectedPort) ? string.Empty : ", " + connectedPort + ")");

        SelectedProtocol = selectedProtocol;
        ConnectionIcon = connectionIcon;
        ConnectionStatusToolTip = connectionStatusToolTip;
        // Notifications are raised only after all three values are set, so bindings read a
        // consistent set.
        InvokePropertyChanged("ConnectionIcon");
        InvokePropertyChanged("ConnectionStatusToolTip");
        InvokePropertyChanged("SelectedProtocol");
    }
    #endregion

    #region Methods

    void ExecuteShowOpenFile()
    {
        // Choosing a file is handed to `StorageFileSelector`, which works on storage directly;
        // this view model sees the result only as later storage events.
        new StorageFileSelector().SelectFileLocation(Storage, _fileSystemService);
    }

    /// <summary>
    /// Raises `RestartRequested` and then detaches the subscriptions, so this instance stops
    /// reacting to storage and connection changes once a restart is requested.
    /// </summary>
    private void RequestRestart()
    {
        EventHandler restartRequested = RestartRequested;
        if (restartRequested != null)
        {
            restartRequested(this, new EventArgs());
        }
        UnsubscribeHandlers();
    }

    void RaiseFileExceptionRaised(MessageBoxEventArgs e)
    {
        EventHandler<MessageBoxEventArgs> handler = FileExceptionRaised;
        // With no subscriber, the file error is dropped without a message.
        if (handler == null)
        { return; }

        handler(this, e);
    }
    #endregion

    #region CommandExecute
    /// <summary>
    /// These overloads adapt the commands' object-parameter callbacks to the parameterless methods;
    /// the parameter is ignored.
    /// </summary>
    private void ExecuteShowUserManual(object parameter)
    {
        ExecuteShowUserManual();
    }
    private void ExecuteShowQuickGuide(object parameter)
    {
        ExecuteShowQuickGuide();
    }
    private void ExecuteShowOpenFile(object parameter)
    {
        ExecuteShowOpenFile();
    }

    private void ExecuteShowAbout(object parameter)
    {
        ExecuteShowAbout();
    }
    private void ExecuteShowThirdPartyComponents(object parameter)
    {
        ExecuteShowThirdPartyComponents();
    }
    private void ExecuteActivation(object parameter)
    {
        ExecuteActivation();
    }
    private void ExecuteExit(object parameter)
    {
        Exit();
    }
    private void ExecuteConnectionSettings(object parameter)
    {
        ExecuteConnectionSettings();
    }
    private void ExecutePreferences(object parameter)
    {
        ExecutePreferences();
    }
    #endregion

    /// <summary>
    /// Reacts only when the step has changed. It chooses the page for the new step on the UI
    /// dispatcher and then re-raises the step-derived menu flags.
    /// </summary>
    private void StorageChanged_Handler(object sender, EventArgs e)
    {
        if (Storage.CurrentStep == _currentStep)
            return;
        _currentStep = Storage.CurrentStep;
        switch (_currentStep)
        {
            case Step.StartPage:
                UiDispatcher.Invoke(LoadStartPage);
                break;
            case Step.OpenFile:
            case Step.SelectBatchPrinter:
            case Step.JobComplete:
                // For these three steps the page is rebuilt only on a first run or after a
                // canceled batch; otherwise the current page stays, though the step is still
                // recorded and the flags are re-raised.
                if (!Storage.FirstTimeOrBatchCanceled)
                {
                    break;
                }
                UiDispatcher.Invoke(LoadPrepareSystemPage);
                break;
            case Step.JobStarted:
            case Step.Idle:
                UiDispatcher.Invoke(LoadIdlePage);
                break;
            default:
                // Every step not listed above shows the wizard page.
                UiDispatcher.Invoke(LoadWizardPage);
                break;
        }
        // Menu flags are computed from the current step, so they must be re-raised after every
        // step change or bound menus keep stale enabled states.
        InvokePropertyChanged("CurrentStep");
        InvokePropertyChanged("OpenFileMenuEnabled");
        InvokePropertyChanged("ConnectionSettingsMenuEnabled");
        InvokePropertyChanged("PreferencesMenuEnabled");
        InvokePropertyChanged("AboutMenuEnabled");
    }

    #region View Switching Routines

    /// <summary>
    /// Each loader builds a new page through the page builder and assigns it through the
    /// null-ignoring `CurrentPage` setter.
    /// </summary>
    private void LoadStartPage()
    {
        CurrentPage = _pageViewBuilder.CreateStartupPage(_fileSystemService);
    }

    private void LoadPrepareSystemPage()
    {
        CurrentPage = _pageViewBuilder.CreatePrepareSystemPage();
    }

    private void LoadIdlePage()
    {
        CurrentPage = _pageViewBuilder.CreatePrepareSystemPage();
    }

    private void LoadWizardPage()
    {
        CurrentPage = _pageViewBuilder.CreateWizardPage();
    }

    #endregion
}
