/*
 * Wraps one serial port as a bus shared by several users. Start and Stop keep a use count, so the
 * port opens on the first Start and closes when the count falls back to zero, with each outcome
 * recorded in busStatus. The receive handler signals DataReceivedEvent once ExpectedReturnBytes
 * bytes are buffered, so a waiting reader wakes only when its whole reply has arrived. The timing
 * properties are only stored here, and Init sets the send-twice default. Dispose closes the port
 * if it is open and releases the wait handle.
 */
using DraviRix.Generic;
using System;
using System.IO.Ports;
using System.Threading;

namespace DraviRix.Dali
{
    internal class SerialBus : IBus, IDisposable
    {
        #region Fields

        private int busId;
        protected SerialPort serialPort = new SerialPort();
        protected BusStatus busStatus = BusStatus.Uninitialized;
        protected bool started = false;
        protected int lastQueryResult = -1;
        /// <summary>
        /// Auto-reset, so each Set wakes a single waiter and the event then returns to unsignalled.
        /// </summary>
        protected AutoResetEvent DataReceivedEvent = new AutoResetEvent(false);
        /// <summary>
        /// A value of -1 means no byte count is awaited and every arrival signals.
        /// </summary>
        protected int ExpectedReturnBytes = -1;
        /// <summary>
        /// Number of Start calls not yet matched by a Stop.
        /// </summary>
        private int refCount = 0;
        private bool disposed;

        private void Init()
        {
            //Default
            SendTwiceTime = 80000; // IEC62386 183 = 80 msec min
        }

        #endregion Fields

        #region Constructor

        private SerialBus() { Init(); }

        /// <summary>
        /// Sets up the port but does not open it. RTS is raised, and reads and writes give up after
        /// 200 ms. The receive handler is subscribed before any Open, so no arrival is missed.
        /// </summary>
        protected SerialBus(string resourceDescription, int busId)
        {
            this.busId = busId;
            this.ResourceDescription = resourceDescription;
            serialPort.RtsEnable = true;
            serialPort.ReadTimeout = 200;
            serialPort.WriteBufferSize = 200;
            serialPort.WriteTimeout = 200;
            serialPort.DataReceived += SerialDataReceived;
            Init();
        }

        #endregion Constructor

        #region Serial port wrapper

        /// <summary>
        /// Runs on a thread chosen by SerialPort, not on the caller's thread. Example: with
        /// ExpectedReturnBytes at 2, a first event with 1 byte buffered is ignored, and a later one
        /// with 2 bytes sets the event.
        /// </summary>
        private void SerialDataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // So long as we're waiting for a specific number of bytes that have not arrived yet,
            // ignore these messages.
            if (ExpectedReturnBytes == -1 || serialPort.BytesToRead >= ExpectedReturnBytes)
            {
                DataReceivedEvent.Set();
            }
        }

        /// <summary>
        /// Checks that the port can be opened by opening and closing it at once. Any exception sets
        /// busStatus to Error instead of propagating.
        /// </summary>
        protected void Probe()
        {
            try
            {
                Logger.Instance.Log(Severity.Debug, this.ToString(),
                    "Probing comport: " + this.serialPort.PortName);
                this.serialPort.Open();
                this.serialPort.Close();
                this.busStatus = BusStatus.Probed;
            }
            catch
            {
                Logger.Instance.Log(Severity.Error, this.ToString(),
                    "Error opening comport: " + this.serialPort.PortName);
                this.busStatus = BusStatus.Error;
            }
        }

        protected BusResults Start()
        {
            BusResults returnValue = BusResults.Ok;
            // The first user, or any user while the port is closed, opens the port. Three Starts
            // open it once; it closes only at the third Stop.
            if (refCount == 0 || !this.serialPort.IsOpen)
            {
                // Clears any query result left from an earlier session before the port is
                // reopened.
                lastQueryResult = -1;
                try
                {
                    // This stays the result if Open throws, and the use count is still incremented
                    // below.
                    returnValue = BusResults.AlreadyOpen;
                    Logger.Instance.Log(Severity.Debug, this.ToString(),
                        "Opening comport: " + this.serialPort.PortName);
                    this.serialPort.Open();
                    this.busStatus = BusStatus.Online;
                    returnValue = BusResults.Ok;
                    started = true;
                }
                catch
                {
                    Logger.Instance.Log(Severity.Error, this.ToString(),
                        "Error opening comport: " + this.serialPort.PortName);
                    this.busStatus = BusStatus.Error;
                }
            }
            // Counted even when the port was already open, so each Start needs a matching Stop.
            refCount++;
            return returnValue;
        }

        protected BusResults Stop()
        {
            BusResults returnValue = BusResults.Ok;
            // Keeps the count from going negative. A Stop made while the count is already zero
            // still closes the port.
            if (refCount > 0)
            {
                refCount--;
            }
            if (refCount == 0)
            {
                try
                {
                    started = false;
                    lastQueryResult = -1;
                    // Returned if Close throws; otherwise it is replaced by Ok.
                    returnValue = BusResults.Closed;
                    Logger.Instance.Log(Severity.Debug, this.ToString(),
                        "Closing comport: " + this.serialPort.PortName);
                    this.serialPort.Close();
                    this.busStatus = BusStatus.Offline;
                    returnValue = BusResults.Ok;
                }
                catch
                {
                    Logger.Instance.Log(Severity.Error, this.ToString(),
                        "Error closing comport: " + this.serialPort.PortName);
                    this.busStatus = BusStatus.Error;
                }
            }
            return returnValue;
        }

        #endregion Serial port wrapper

        #region Properties

        public short V_High  { get; set; }

        public short V_Low { get; set; }

        public byte RiseTime { get; set; }

        public byte FallTime { get; set; }

        public ushort HighTime { get; set; }

        public ushort LowTime { get; set; }

        public ushort postTxDelay { get; set; }

        public UInt32 SendTwiceTime { get; set; }
        public string ResourceDescription { get; private set; }

        #endregion Properties

        #region Interface implementation

        int IBus.BusId
        {
            get
            {
                return busId;
            }
        }

        String IBus.Name
        {
            get
            {
                throw new NotImplementedException();
            }
        }


        BusTypes IBus.BusType
        {
            get
            {
                return BusTypes.Serial;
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

        BusResults IBus.Stop()
        {
            return Stop();
        }

        #endregion Interface implementation


        /// <summary>
        /// Acts only once, because later calls see disposed set. Managed objects are released only
        /// when disposing is true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // dispose managed state (managed objects).
                    if ((serialPort != null) && (serialPort.IsOpen))
                    {
                        serialPort.Close();
                    }
                    DataReceivedEvent.Close();
                }

                disposed = true;
            }
        }

        void IDisposable.Dispose()
        {
            // Do not change this code. Put clean-up code in Dispose(bool disposing)
            // above.
            Dispose(true);
            // Skips finalization for this object, since its resources are already released.
            GC.SuppressFinalize(this);
        }
    }
}
