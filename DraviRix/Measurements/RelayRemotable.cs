/*
 * Plays both ends of a TCP remoting link for relays. Built from a resource description, it becomes
 * a client whose base-class calls go to a remote proxy. After StartServer, it publishes
 * RemotableRelay under the name "IRelay" and points that class at itself, so remote calls reach
 * this object and, when it has no proxy of its own, the native callbacks registered through the
 * COM interface.
 */
using System;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting;

namespace DraviRix.Measurements
{
    /// <summary>
    /// Summary description for RelayRemotable.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("46A951AC-C2D9-48e0-97BE-91F3C9E7B065")]
    public class RelayRemotable : RelayRemotableBase, IRelayCOMInterface
    {
        public RelayRemotable()
        {
        }

        private TcpChannel channel;

        public RelayRemotable(string ResourceDescription)
            : base()
        {
            string RelayString = RelayFactory.RelayRemotableResourceString + "::";
            string address = ResourceDescription.Substring(ResourceDescription.LastIndexOf(RelayString) + RelayString.Length);
            // A client channel is registered only when no channel named "tcp" exists yet.
            if (ChannelServices.GetChannel("tcp") == null)
            {
                ChannelServices.RegisterChannel(new TcpClientChannel(), true);
            }
            Relay = (RemotableRelay)Activator.GetObject(
            typeof(RemotableRelay), string.Format("tcp://{0}/IRelay", address));
        }

        #region IRelayCOMInterface Members

        public int StartServer(int port)
        {
            channel = new TcpChannel(port);
            ChannelServices.RegisterChannel(channel, true);
            RemotingConfiguration.RegisterWellKnownServiceType(
                typeof(RemotableRelay), "IRelay",
                WellKnownObjectMode.Singleton);

            RemotableRelay.Relay = this;

            return 0;
        }

        public int Stop()
        {
            return StopEx();
        }


        public void SetIRelayCallback(int CallbackNumber, int Callback)
        {
            SetIRelayCallbackEx(CallbackNumber, Callback);
        }

        #endregion
    }
}
