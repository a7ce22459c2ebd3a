/*
 * Provides the TCP connection used by DALI adaptors such as DaliTCP. Start and Probe connect a
 * socket and begin a one-byte asynchronous receive. Each received byte lands in receiveBuffer[0]
 * and sets DataReceivedEvent, which the derived Write waits on. The socket is static, so all
 * TCPBus objects share one connection that Start, Probe and Stop replace or close for every one of
 * them.
 */
using System;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using System.IO;
using DraviRix.Generic;


namespace DraviRix.Dali
{
    class TCPBus : IBus
    {                
        private int busId;
        /// <summary>
        /// Becomes 1 only when Start succeeds and 0 in Stop; TCPDataReceived re-arms the receive
        /// only while it is 1.
        /// </summary>
        private int AllowReceive = 0;    

        /// <summary>
        /// Static: every TCPBus object uses whichever socket was opened last.
        /// </summary>
        protected static Socket Sck;
        protected BusStatus busStatus;
        protected string sHost;
        protected int iPort;
        protected IPEndPoint ipEndPoint;        
        /// <summary>
        /// Two bytes are allocated, but each receive fills only index 0, so each new byte
        /// overwrites the previous one.
        /// </summary>
        protected byte[] receiveBuffer;
        protected string resourceDescription;
        /// <summary>
        /// Reply byte seen by the derived adaptor, or -1 when there is none; Start and Stop reset
        /// it.
        /// </summary>
        protected int lastQueryResult = -1;
        protected AutoResetEvent DataReceivedEvent = new AutoResetEvent(false);

        protected TCPBus(string resourceDescription, int busId)
        {
            this.busId = busId;
            this.resourceDescription = resourceDescription;
            receiveBuffer = new byte[2];           
        }

        /// <summary>
        /// EndReceive gives the byte count; a closed connection ends the chain without setting
        /// the event.
        /// </summary>
        private void TCPDataReceived(IAsyncResult ar)
        {
            int count;
            try { count = ((Socket)ar.AsyncState).EndReceive(ar); }
            catch { count = 0; }
            if (count == 0)
                return;
            DataReceivedEvent.Set();

            // Probe never sets AllowReceive, so without a successful Start a receive begun by
            // Probe handles a single byte and then stops.
            if (AllowReceive == 1)
                Sck.BeginReceive(receiveBuffer, 0, 1, SocketFlags.None, new AsyncCallback(TCPDataReceived), Sck);
        }

        /// <summary>
        /// Closes and replaces the shared socket if it is connected, then connects and starts one
        /// receive. Any failure is logged and sets the status to Error rather than throwing.
        /// </summary>
        protected void Probe()
        {
            try
            {
                // Try unsuccessfully to open
                Logger.Instance.Log(Severity.Info, ToString(), "Probing TCP: " + sHost);                
                if (Sck.Connected)
                {
                    Sck.Close();
                    Sck = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                }
                Sck.Connect(ipEndPoint);

                // Start reception
                Sck.BeginReceive(receiveBuffer, 0, 1, SocketFlags.None, new AsyncCallback(TCPDataReceived), Sck);                

                busStatus = BusStatus.Ok;
            }
            catch (SocketException ex)
            {
                Logger.Instance.Log(Severity.Info, ToString(), "Error opening TCP (Socket Exception): " + ex.Message + "(" + ex.ErrorCode.ToString() + ")");                            
                busStatus = BusStatus.Error;
            }
            catch
            {
                Logger.Instance.Log(Severity.Warning, ToString(), "Error opening TCP: " + sHost);
                busStatus = BusStatus.Error;
            }
        }

        /// <summary>
        /// Always creates a new socket. AllowReceive is set only after connect and the first
        /// receive succeed, so after a failed Start received bytes do not continue the chain.
        /// </summary>
        protected BusResults Start()
        {
            lastQueryResult = -1;
            BusResults ret = BusResults.UnspecifiedError;
            try
            {
                Logger.Instance.Log(Severity.Info, ToString(), "Opening TCP: " + sHost);                
                Sck = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                Sck.Connect(ipEndPoint);
                Sck.BeginReceive(receiveBuffer, 0, 1, SocketFlags.None, new AsyncCallback(TCPDataReceived), Sck);                
                busStatus = BusStatus.OpenAndOk;
                ret = BusResults.Success;
                AllowReceive = 1;
            }
            catch (SocketException ex)
            {
                Logger.Instance.Log(Severity.Info, ToString(), "Error opening TCP (Socket Exception): " + ex.Message + "(" + ex.ErrorCode.ToString() + ")");
                busStatus = BusStatus.Error;
            }
            catch
            {
                Logger.Instance.Log(Severity.Warning, ToString(), "Error opening TCP: " + sHost);
                busStatus = BusStatus.Error;
            }
            return ret;
        }

        #region IBus
        int IBus.BusId
        {
            get { return busId; }
        }

        string IBus.Name
        {
            get { return resourceDescription; }
        }

        BusTypes IBus.BusType
        {
            get
            {
                return BusTypes.TCP;
            }
        }

        BusStatus IBus.BusStatus
        {
            get
            {
                return busStatus;
            }
        }

        BusResults IBus.Start()
        {
            return Start();
        }        

        /// <summary>
        /// AllowReceive is cleared first so a callback finishing during shutdown does not start a
        /// receive on the closing socket. Sck becomes null, so Start must run again before any
        /// further use.
        /// </summary>
        BusResults IBus.Stop()
        {
            lastQueryResult = -1;
            BusResults ret = BusResults.Error;
            try
            {
                Logger.Instance.Log(Severity.Info, ToString(), "Closing TCP: " + sHost);                
                AllowReceive = 0;
                Sck.Shutdown(SocketShutdown.Both);
                Sck.Close();
                Sck = null;
                busStatus = BusStatus.Closed;
                ret = BusResults.Success;
            }
            catch
            {
                Logger.Instance.Log(Severity.Warning, ToString(), "Error closing TCP: " + sHost);
                busStatus = BusStatus.Error;
            }
            return ret;
        }
        #endregion
    }
}
