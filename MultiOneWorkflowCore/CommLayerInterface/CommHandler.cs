using System;
using System.Linq;

namespace CommLayerInterface
{
    /// <summary>
    /// What the handlers share: the settings tree built from the interfaces a handler finds, the
    /// ports read from it, and the interface and port the handler is open on.
    /// </summary>
    public abstract class CommHandler : ICommHandler
    {
        private string _connectedInterface;
        private string _connectedPort;

        public event EventHandler<ConnectionEventArgs> ConnectionStatusChanged;

        public CommunicationSetting Settings
        {
            get
            {
                var interfaces = new ItemValue { Name = "Interface", ItemType = CommunicationSettingsMapper.Choice, Items = FindInterfaces() };
                return new CommunicationSetting { Groups = new[] { new SettingGroup { Name = "Connection", Values = new[] { interfaces } } } };
            }
        }

        /// <summary>
        /// Port names compare without case, as the command line compares them.
        /// </summary>
        public bool FindSelectedPort(string port, string iface)
        {
            return Settings.Ports().Any(p => string.Equals(p.Key, port, StringComparison.OrdinalIgnoreCase) && p.Value == iface);
        }

        public string[] GetConnectedPorts()
        {
            return Settings.Ports().Select(p => p.Key).ToArray();
        }

        public ConnectionStatus GetConnectionStatus()
        {
            return new ConnectionStatus
            {
                ConnectedInterface = _connectedInterface,
                ConnectedPort = _connectedPort,
                InterfaceConnectionStatus = _connectedInterface == null ? InterfaceConnectionStatus.NotConnected : InterfaceConnectionStatus.ReadyToBoot
            };
        }

        public abstract void Disconnect();

        public abstract string GetApplication();

        public abstract string GetApplicationUniqueId();

        public abstract string GetHardwareVersion();

        public abstract string GetVersion();

        public void Dispose()
        {
            Disconnect();
        }

        /// <summary>
        /// The interface choice's options: one per kind of interface, each with a port choice
        /// listing the ports where that interface was found.
        /// </summary>
        protected abstract ItemValue[] FindInterfaces();

        protected static ItemValue Interface(string name, string[] ports)
        {
            var portChoice = new ItemValue { Name = "Port", ItemType = CommunicationSettingsMapper.Choice, Items = ports.Select(p => new ItemValue { Name = p }).ToArray() };
            return new ItemValue { Name = name, Items = new[] { portChoice } };
        }

        /// <summary>
        /// Records the interface and port now open (null when closed) and tells the listeners.
        /// </summary>
        protected void SetConnection(string iface, string port)
        {
            _connectedInterface = iface;
            _connectedPort = port;
            ConnectionStatusChanged?.Invoke(this, new ConnectionEventArgs(GetConnectionStatus()));
        }
    }
}
