/*
 * Backs a connection settings dialog in which the user picks a communication protocol (DALI or
 * NFC), then an interface and a port reported by that protocol's communication handler. Choosing a
 * protocol starts a cascade: the old lists are cleared, interfaces are rebuilt from the handler's
 * settings tree, and an interface is chosen, preferring the one stored in WorkflowStorage.
 * Choosing the interface fills the port list and chooses a port the same way. The OK command
 * disconnects the current handler, writes the choice to the settings store and to WorkflowStorage,
 * then raises the close and protocol-changed events. Close only raises the close event.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using CommLayerInterface;
using Languages.Resources;
using Microsoft.Win32;
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.Resources;
using WorkflowActivities.Storage;
using WpfUtility.Commands;

namespace MultiOneWorkflowGUI.ViewModels
{
    /// <summary>
    /// Represents a ConnectionSettings basic ViewModel.
    /// </summary>
    /// <seealso cref="ViewModel"/>
    public class ConnectionSettingsViewModel : ViewModel
    {
        /// <summary>
        /// Shared workflow state. It supplies the stored protocol, interface and port used as the
        /// initial selection and the communication manager that lists interfaces, and it receives
        /// the confirmed choice on OK.
        /// </summary>
        private readonly WorkflowStorage _storage;
        private readonly ObservableCollection<Protocol> _protocols = new ObservableCollection<Protocol>();
        private readonly ObservableCollection<ConnectionInterface> _availableInterfaces = new ObservableCollection<ConnectionInterface>();
        private readonly ObservableCollection<Port> _availablePorts = new ObservableCollection<Port>();
        private Protocol _selectedProtocol;
        private ConnectionInterface _selectedInterface;
        private Port _selectedPort;
        /// <summary>
        /// Static, so every subscriber receives the close request raised by any instance of this
        /// view model.
        /// </summary>
        public static event EventHandler RequestClose;
        /// <summary>
        /// Raised when saving the settings store throws during the OK command, so the view can show
        /// an error message.
        /// </summary>
        public event EventHandler<MessageBoxEventArgs> SaveExceptionHappened;
        public event EventHandler ProtocolChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionSettingsViewModel"/> class.
        /// </summary>
        public ConnectionSettingsViewModel(WorkflowStorage storage)
        {
            _storage = storage;
            // Only these two protocols are offered. The third argument is a localized string
            // specific to each protocol.
            _protocols.Add(new Protocol(ProtocolNames.GetProtocolName(CommType.Dali), CommType.Dali, WorkflowStrings.ConnectionSettingsViewModel_SelectedPortDali));
            _protocols.Add(new Protocol(ProtocolNames.GetProtocolName(CommType.Nfc), CommType.Nfc, WorkflowStrings.ConnectionSettingsViewModel_SelectedPortNfc));

            // Falls back to the first entry, DALI, when the stored communication type matches
            // neither protocol. Because _selectedProtocol is still null here, this assignment
            // passes the equality check and fills the interface and port lists.
            SelectedProtocol = _protocols.FirstOrDefault(this.IsProtocolSelected) ?? _protocols.First();
        }

        /// <summary>
        /// Gets the available interface.
        /// </summary>
        /// <value>
        /// The available interface.
        /// </value>
        public ObservableCollection<ConnectionInterface> AvailableInterfaces
        {
            get { return _availableInterfaces; }
        }

        /// <summary>
        /// Gets the available ports.
        /// </summary>
        /// <value>
        /// The available ports.
        /// </value>
        public ObservableCollection<Port> AvailablePorts
        {
            get { return _availablePorts; }
        }

        /// <summary>
        /// Gets the protocols
        /// </summary>
        /// <value>
        /// The protocols.
        /// </value>
        public ObservableCollection<Protocol> Protocols
        {
            get { return _protocols; }
        }

        /// <summary>
        /// Gets or sets the selected protocol.
        /// </summary>
        /// <value>
        /// The selected protocol.
        /// </value>
        public Protocol SelectedProtocol
        {
            get
            {
                return _selectedProtocol;
            }
            set
            {
                // Reselecting the same protocol instance does nothing, so the current interface
                // and port choices survive. The refresh command is the way to rebuild the lists
                // without changing protocol.
                if (_selectedProtocol == value)
                {
                    return;
                }

                _selectedProtocol = value;

                this.InvokePropertyChanged(nameof(this.SelectedProtocol));
                // The order matters. Clearing resets both selections, the refresh rebuilds
                // interfaces from the new protocol's handler, and the selection step then prefers
                // the stored interface name.
                this.ClearAvailableConnections();
                this.RefreshAvailableConnectionTypes();
                this.SelectAvailableInterface();
            }
        }

        /// <summary>
        /// Gets or sets the selected interface.
        /// </summary>
        /// <value>
        /// The selected interface.
        /// </value>
        public ConnectionInterface SelectedInterface
        {
            get
            {
                return _selectedInterface;
            }

            set
            {
                // There is no equality guard. Every assignment, including null, rebuilds the port
                // list from this interface and picks a port, and the change notification is raised
                // only after the port has been chosen.
                _selectedInterface = value;
                this.RefreshSelectedInterfacePorts();
                this.SelectAvailablePort();

                this.InvokePropertyChanged(nameof(this.SelectedInterface));
            }
        }

        /// <summary>
        /// Gets or sets the selected port.
        /// </summary>
        /// <value>
        /// The selected port.
        /// </value>
        public Port SelectedPort
        {
            get
            {
                return _selectedPort;
            }

            set
            {
                _selectedPort = value;
                this.InvokePropertyChanged(nameof(this.SelectedPort));
            }
        }

        /// <summary>
        /// Gets a value indicating whether the available interface combobox should be visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if the available interface combobox should be visible; otherwise, <c>false</c>.
        /// </value>
        public bool SelectedInterfaceVisible
        {
            get
            {
                // Computed from the collection, so views learn of a change only through the
                // explicit notifications raised wherever the list is cleared or refilled.
                return this._availableInterfaces.Any();
            }
        }

        /// <summary>
        /// Gets a value indicating whether the available port combobox should be visible.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the available port combobox should be visible; otherwise, <c>false</c>.
        /// </value>
        public bool SelectedPortVisible
        {
            get
            {
                return this._availablePorts.Any();
            }
        }

        /// <summary>
        /// Gets the refresh status command.
        /// </summary>
        /// <value>
        /// The refresh status command.
        /// </value>
        public ICommand RefreshStatusCommand
        {
            get
            {
                // Each read of this property returns a new command object. The same pattern is
                // used for the close and OK commands.
                return new RelayCommand(parameter => this.RefreshStatusCommand_Execute());
            }
        }

        /// <summary>
        /// Gets the close command.
        /// </summary>
        /// <value>
        /// The close command.
        /// </value>
        public ICommand CloseCommand
        {
            get
            {
                return new RelayCommand(parameter => this.CloseCommand_Execute());
            }
        }

        /// <summary>
        /// Gets the ok command.
        /// </summary>
        /// <value>
        /// The ok command.
        /// </value>
        public ICommand OkCommand
        {
            get
            {
                return new RelayCommand(parameter => this.OnOkCommandExecute());
            }
        }

        private void OnOkCommandExecute()
        {
            var protocol = this.SelectedProtocol.ProtocolCommType;
            // A name is taken only when interfaces are listed and one is selected; otherwise an
            // empty string is stored. The port below follows the same rule.
            var interfaceName = this.SelectedInterfaceVisible
                ? this.SelectedInterface == null ? string.Empty : this.SelectedInterface.InterfaceName
                : string.Empty;
            var port = string.Empty;
            if (this.SelectedPortVisible)
            {
                port = this.SelectedPort == null ? string.Empty : this.SelectedPort.PortName;
            }

            // The active connection is disconnected before the stored communication type is
            // overwritten below, so the handler of the previously used protocol is the one
            // disconnected. NFC connections are left open here.
            if (_storage.CommunicationType != CommType.Nfc)
            {
                _storage.CommunicationManager.GetCommunicationHandler(_storage.CommunicationType).Disconnect();
            }

            // The settings store is updated in memory before saving. If the save is skipped or
            // fails, these values stay set and the dialog still closes.
            WorkflowSettingsStore.Current.SelectedProtocol = protocol;
            WorkflowSettingsStore.Current.SelectedInterface = interfaceName;
            WorkflowSettingsStore.Current.SelectedPort = port;

            try
            {
                // Saving is skipped when WorkflowStorage flags that user preferences failed to
                // load. The in-memory values set above remain.
                if (!_storage.UserPreferencesLoadFailure)
                {
                    WorkflowSettingsStore.Save();
                }
            }
            catch (Exception)
            {
                // The exception is not rethrown. The user is informed through the event, and the
                // storage update and close steps below still run.
                InvokeSaveExceptionHappened();
            }

            // Updated only after the disconnect above, so that disconnect reached the previous
            // protocol's handler, while later code reading CommunicationType reaches the newly
            // chosen one.
            _storage.SelectedInterface = interfaceName;
            _storage.SelectedPort = port;
            _storage.CommunicationType = protocol;

            // Close is requested before ProtocolChanged is raised. Listeners of both events
            // already see storage holding the new values.
            this.InvokeRequestedClose();
            this.InvokeProtocolChanged();
        }

        private void CloseCommand_Execute()
        {
            this.InvokeRequestedClose();
        }

        /// <summary>
        /// Refreshes the available interfaces and ports.
        /// </summary>
        private void RefreshStatusCommand_Execute()
        {
            // Runs the same sequence as a protocol change but keeps the protocol, querying its
            // handler again for the interfaces and ports it currently reports.
            this.ClearAvailableConnections();
            this.RefreshAvailableConnectionTypes();
            this.SelectAvailableInterface();
        }

        private void ClearAvailableConnections()
        {
            this._availableInterfaces.Clear();
            this._availablePorts.Clear();

            this.InvokePropertyChanged(nameof(this.SelectedPortVisible));
            this.InvokePropertyChanged(nameof(this.SelectedPort));
            this.InvokePropertyChanged(nameof(this.SelectedInterfaceVisible));
            this.InvokePropertyChanged(nameof(this.SelectedPortVisible));

            // Setting the interface to null also empties the port list and, through
            // SelectAvailablePort, sets SelectedPort to null. The explicit port reset that follows
            // raises the port notification once more.
            this.SelectedInterface = null;
            this.SelectedPort = null;
        }

        private void RefreshAvailableConnectionTypes()
        {
            // Reads the settings tree of the handler for the selected protocol, so
            // SelectedProtocol must already be set when this runs.
            var settings =
                this._storage.CommunicationManager.GetCommunicationHandler(this.SelectedProtocol.ProtocolCommType)
                    .Settings;

            var connectionInterfaces = new List<ConnectionInterface>();

            // Walks groups and then their values. Only Choice items describe interfaces: each
            // option of a choice item becomes one interface, and the option's nested item lists,
            // if any, supply its ports.
            foreach (var group in settings.Groups)
            {
                foreach (var choiceItem in group.Values)
                {
                    if (choiceItem.ItemType != CommunicationSettingsMapper.Choice)
                    {
                        continue;
                    }

                    var interfaceOptions = choiceItem.Items;
                    foreach (var interfaceOption in interfaceOptions)
                    {
                        var interfacePorts = new List<Port>();
                        if (interfaceOption.Items != null)
                        {
                            var portLists = interfaceOption.Items;
                            foreach (var portList in portLists)
                            {
                                // A port's number is its position within its own list. With two
                                // lists of three ports each, the numbers run 0, 1, 2, 0, 1, 2.
                                for (int i = 0; i < portList.Items.Length; ++i)
                                {
                                    interfacePorts.Add(new Port(portList.Items[i].Name, i));
                                }
                            }
                        }

                        // An option without nested items still becomes an interface, with an empty
                        // port list, which hides the port selector when it is chosen.
                        connectionInterfaces.Add(new ConnectionInterface(interfaceOption.Name, interfacePorts));
                    }
                }
            }

            // Interface filtering applies only to DALI; NFC interfaces are shown as reported by
            // the handler.
            if (this.SelectedProtocol.ProtocolCommType == CommType.Dali)
            {
                RemoveHiddenDaliInterfaces(connectionInterfaces);
            }

            // The field is readonly, so bound views keep the same collection instance and see its
            // Clear and Add notifications rather than a replaced object.
            this._availableInterfaces.Clear();
            foreach (var connectionInterface in connectionInterfaces)
            {
                this._availableInterfaces.Add(connectionInterface);
            }

            this.InvokePropertyChanged(nameof(this.SelectedInterfaceVisible));
            this.InvokePropertyChanged(nameof(this.SelectedPortVisible));
        }

        private void RemoveHiddenDaliInterfaces(List<ConnectionInterface> interfaces)
        {
            // The interface carrying the DALI interface name is always removed. The LunaTone
            // interface is kept only when the prerequisite check below succeeds.
            interfaces.RemoveAll(x => x.InterfaceName == NonLocalizableStrings.ConnectionSettingsViewModel_DaliInterfaceString);
            if (!this.LunaTonePrerequisitesAreInstalled)
            {
                interfaces.RemoveAll(x => x.InterfaceName == NonLocalizableStrings.ConnectionSettingsViewModel_LunatoneInterfaceString);
            }
        }

        /// <summary>
        /// The registry is read once per WorkflowStorage; the result is cached there so later
        /// dialogs reuse it. Prerequisites count as installed when the NET Framework 3.5 setup key
        /// under the local machine has an Install value.
        /// </summary>
        private bool LunaTonePrerequisitesAreInstalled
        {
            get
            {
                if (!this._storage.LunaTonePrerequisitesAreInstalled.HasValue)
                {
                    var netFw35 = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\NET Framework Setup\NDP\v3.5");
                    this._storage.LunaTonePrerequisitesAreInstalled = netFw35?.GetValue("Install") != null;
                }

                // After the branch above, the nullable always has a value, so the cast returns the
                // cached result.
                return (bool)this._storage.LunaTonePrerequisitesAreInstalled;
            }
        }

        private void SelectAvailablePort()
        {
            // SingleOrDefault throws InvalidOperationException if two ports carry the stored name.
            // With no match, the first port is taken, or null when the list is empty.
            var port =
                this._availablePorts.SingleOrDefault(this.IsPortSelected);

            this.SelectedPort = port ?? this._availablePorts.FirstOrDefault();
        }

        private void RefreshSelectedInterfacePorts()
        {
            // With a null interface the list stays empty, which hides the port selector.
            this._availablePorts.Clear();
            if (this._selectedInterface != null)
            {
                foreach (var port in this._selectedInterface.Ports)
                {
                    this._availablePorts.Add(port);
                }
            }

            this.InvokePropertyChanged(nameof(this.SelectedPortVisible));
            this.InvokePropertyChanged(nameof(this.SelectedPort));
        }

        private void SelectAvailableInterface()
        {
            // Same rule as for ports: two interfaces with the stored name make SingleOrDefault
            // throw. Without a match the first interface is taken, or null when none are listed.
            var connectionInterface =
                this._availableInterfaces.SingleOrDefault(this.IsInterfaceSelected);

            this.SelectedInterface = connectionInterface ?? this._availableInterfaces.FirstOrDefault();
        }

        private bool IsProtocolSelected(Protocol protocol)
        {
            // Compares against WorkflowStorage rather than the settings store, so the initial
            // selection reflects the connection currently in use.
            return protocol.ProtocolCommType == this._storage.CommunicationType;
        }

        private bool IsInterfaceSelected(ConnectionInterface connectionInterface)
        {
            // Matching is by exact name, so a stored name that the handler no longer reports falls
            // back to the first listed interface.
            return connectionInterface.InterfaceName == this._storage.SelectedInterface;
        }

        private bool IsPortSelected(Port port)
        {
            return port.PortName == this._storage.SelectedPort;
        }

        private void InvokeRequestedClose()
        {
            // Copying the delegate to a local first avoids invoking null if the last subscriber is
            // removed between the check and the call.
            var handler = RequestClose;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void InvokeProtocolChanged()
        {
            EventHandler handler = this.ProtocolChanged;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        private void InvokeSaveExceptionHappened()
        {
            var handler = this.SaveExceptionHappened;
            if (handler != null)
            {
                // Passes the localized error title and message with a single OK button for the
                // view to display.
                handler(
                    this,
                    new MessageBoxEventArgs(
                        WorkflowStrings.ConnectionSettingsViewModel_Error,
                        WorkflowStrings.ConnectionSettingsViewModel_Error_SavingConnectionSettings,
                        null,
                        MessageBoxButtons.OK));
            }
        }
    }
}
