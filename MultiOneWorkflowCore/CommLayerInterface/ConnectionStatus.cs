using System;

namespace CommLayerInterface
{
    public class ConnectionStatus
    {
        public string ConnectedInterface { get; set; }

        public string ConnectedPort { get; set; }

        public InterfaceConnectionStatus InterfaceConnectionStatus { get; set; }
    }

    /// <summary>
    /// NotConnected while no interface is open; ReadyToBoot once one is open and answers. The
    /// desktop program shows NoPortMatch and VersionMisMatch as connected too.
    /// </summary>
    public enum InterfaceConnectionStatus
    {
        NotConnected,
        ReadyToBoot,
        NoPortMatch,
        VersionMisMatch
    }

    public class ConnectionEventArgs : EventArgs
    {
        public ConnectionEventArgs(ConnectionStatus status)
        {
            Status = status;
        }

        public ConnectionStatus Status { get; }
    }
}
