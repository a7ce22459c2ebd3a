using System;

namespace CommLayerInterface
{
    /// <summary>
    /// One kind of interface (DALI, NFC) as the programs see it: the interfaces and ports found on
    /// this PC, the one the handler is open on, and facts about that interface.
    /// </summary>
    public interface ICommHandler : IDisposable
    {
        event EventHandler<ConnectionEventArgs> ConnectionStatusChanged;

        /// <summary>
        /// The interfaces and their ports as found when read; each read looks again.
        /// </summary>
        CommunicationSetting Settings { get; }

        void Disconnect();

        bool FindSelectedPort(string port, string iface);

        string[] GetConnectedPorts();

        string GetApplication();

        string GetApplicationUniqueId();

        string GetHardwareVersion();

        /// <summary>
        /// The firmware version of the open interface, or null when it cannot be read.
        /// </summary>
        string GetVersion();

        ConnectionStatus GetConnectionStatus();
    }
}
