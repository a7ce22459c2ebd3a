// Stands in for the TCP channels of .NET Remoting (System.Runtime.Remoting.Channels.Tcp) that the
// RelayRemotable registers with ensureSecurity set: the relay server's TcpChannel and its client's
// TcpClientChannel. Mono's TCP channels cannot be secured (they have no Windows authentication), so
// registering them that way fails. These carry the calls over Mono's TCP channels and take the
// security setting as Mono's own HTTP channels do: it is kept, but nothing is authenticated or
// encrypted.
extern alias framework;
using System.Runtime.Remoting.Messaging;
using Mono = framework::System.Runtime.Remoting.Channels.Tcp;

namespace System.Runtime.Remoting.Channels.Tcp
{
    public class TcpClientChannel : IChannelSender, ISecurableChannel
    {
        private readonly IChannelSender sender;

        public TcpClientChannel() : this(new Mono.TcpClientChannel())
        {
        }

        protected TcpClientChannel(IChannelSender sender)
        {
            this.sender = sender;
        }

        public bool IsSecured { get; set; }
        public string ChannelName { get { return sender.ChannelName; } }
        public int ChannelPriority { get { return sender.ChannelPriority; } }

        public string Parse(string url, out string objectURI)
        {
            return sender.Parse(url, out objectURI);
        }

        public IMessageSink CreateMessageSink(string url, object remoteChannelData, out string objectURI)
        {
            return sender.CreateMessageSink(url, remoteChannelData, out objectURI);
        }
    }

    /// <summary>Sends and listens on the port.</summary>
    public class TcpChannel : TcpClientChannel, IChannelReceiver
    {
        private readonly IChannelReceiver receiver;

        public TcpChannel(int port) : this(new Mono.TcpChannel(port))
        {
        }

        private TcpChannel(Mono.TcpChannel channel) : base(channel)
        {
            receiver = channel;
        }

        public object ChannelData { get { return receiver.ChannelData; } }

        public string[] GetUrlsForUri(string objectURI)
        {
            return receiver.GetUrlsForUri(objectURI);
        }

        public void StartListening(object data)
        {
            receiver.StartListening(data);
        }

        public void StopListening(object data)
        {
            receiver.StopListening(data);
        }
    }
}
