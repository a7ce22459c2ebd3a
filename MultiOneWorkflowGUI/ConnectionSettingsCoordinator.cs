using CommLayerInterface;
using MultiOneWorkflowGUI.ViewModels;
using MultiOneWorkflowGUI.Views;
using System;
using System.Collections.Generic;
using System.Windows;
using WorkflowActivities.Storage;

/// <summary>
/// Provides behavior to make a post validation of the chosen connection
/// </summary>
internal class ConnectionSettingsCoordinator
{
    /// <summary>
    /// Perform a post validation of the chosen connection
    /// </summary>
    /// <param name="storage">Workflow storage with selected communication settings</param>
    internal void EditConnectionSettings(WorkflowStorage storage)
    {
        Tuple<CommType, string, string> selectedSettings = null;

        // Bluetooth passes null, so no stored interface or port is offered as the preferred
        // connection.
        if (WorkflowSettingsStore.Current.SelectedProtocol != CommType.BLUETOOTH)
        {
            selectedSettings = new Tuple<CommType, string, string>(
                    WorkflowSettingsStore.Current.SelectedProtocol,
                    WorkflowSettingsStore.Current.SelectedInterface,
                    WorkflowSettingsStore.Current.SelectedPort);
        }

        var currentSettings = storage.CommunicationManager.GetConnectionSettings(selectedSettings);
        // The storage takes whatever connection the communication manager resolves, which can
        // differ from the stored selection.
        storage.CommunicationType = currentSettings.Item1;
        storage.SelectedInterface = currentSettings.Item2;
        storage.SelectedPort = currentSettings.Item3;

        // The handler is chosen by the resolved type, but the port check below uses the
        // settings-store port and interface.
        ICommHandler communicationHandler = storage.CommunicationManager.GetCommunicationHandler(
                currentSettings.Item1);
        List<CommType> connectedInterfaces = storage.CommunicationManager.GetConnectedInterfaces();

        bool selectedPortIsNotConnected = !communicationHandler.FindSelectedPort(
                WorkflowSettingsStore.Current.SelectedPort,
                WorkflowSettingsStore.Current.SelectedInterface);

        // Show the connection settings if the selected port isn't present while other ports are,
        // or if interfaces are connected for the BLUETOOTH protocol
        if ((selectedPortIsNotConnected && communicationHandler.GetConnectedPorts().Length > 0) ||
            (WorkflowSettingsStore.Current.SelectedProtocol == CommType.BLUETOOTH && connectedInterfaces.Count > 0))
        {
            ShowConnectionSettingsView(storage);
        }
    }

    /// <summary>
    /// Shows the connection-settings as modal window
    /// </summary>
    /// <param name="storage">Workflow storage with selected communication settings</param>
    private static void ShowConnectionSettingsView(WorkflowStorage storage)
    {
        ConnectionSettingsViewModel connectionSettingsViewModel = new ConnectionSettingsViewModel(storage);
        ConnectionSettingsView view = new ConnectionSettingsView();
        view.DataContext = connectionSettingsViewModel;

        view.Owner = Application.Current.MainWindow;

        connectionSettingsViewModel.SaveExceptionHappened += view.ShowMessageBox;
        // RequestClose is a static event and this lambda is never removed, so each dialog shown
        // adds another handler that keeps its view alive.
        ConnectionSettingsViewModel.RequestClose += (s, e) => view.Close();
        view.ShowDialog();
    }
}
