/*
 * Drives a DALI bus over the TCP connection inherited from TCPBus. The constructor turns the text
 * after "DALI_TCP::" into an endpoint on port 56789. IDali.Write sends a two-byte forward frame
 * and waits for the receive callback to signal a reply byte. IDali.Read then reports the value
 * that the last Write stored in lastQueryResult.
 */
using System;
using System.IO.Ports;
using DraviRix.Generic;

namespace DraviRix.Dali
{    
    class DaliTCP : TCPBus, IDali
    {
        /// <summary>
        /// Milliseconds Write waits for the receive callback to signal a reply before it stores -1
        /// and returns NoDataAvail.
        /// </summary>
        const int CommTimeout = 300;        

        void Init()
        {
            // Write fails unless this equals the SendTwiceTime of a new Dali_OFF. The voltage and
            // other timing properties start at 0 and must also match.
            SendTwiceTime = 80000;                                   
        }

        public DaliTCP(string resourceDescription, int busId) :
            base(resourceDescription, busId)
        {            
            Init();

            // IDali
            Logger.Instance.Log(Severity.Info, ToString(), "Creating a " + GetType().ToString() + " DALI adaptor");
            string prefix = "DALI_TCP::";
            // Takes everything after the last "DALI_TCP::". If the prefix is absent, LastIndexOf
            // gives -1 and the text from index 9 onward is used instead.
            sHost = resourceDescription.Substring(resourceDescription.LastIndexOf(prefix) + prefix.Length);
            iPort = 56789;

            // IPAddress.Parse accepts only a literal address, not a host name, so other text makes
            // construction throw.
            System.Net.IPAddress ipAddr = System.Net.IPAddress.Parse(sHost);
            ipEndPoint = new System.Net.IPEndPoint(ipAddr, iPort);                        
        }        

        /// <summary>
        /// Accepts exactly one data byte and sends address then that byte, repeated back to back
        /// when sendTwice is set. A reply within CommTimeout gives Success, silence gives
        /// NoDataAvail, and a SocketException leaves Fail and sets the bus status to Error.
        /// </summary>
        DaliResults IDali.Write(byte address, byte[] data, bool sendTwice)
        {            
            // Only 16 bit frames are supported
            if (data.Length != 1)
            {
                Logger.Instance.Log(Severity.Error, ToString(), "Only 16 bit forward frame is supported by the selected interface");
                return DaliResults.Fail;
            }

            // Check if the device is able to support non compliant parameters
            if (!CheckProperties())
            {
                Logger.Instance.Log(Severity.Error, ToString(), "Used a Wrong value which is perhaps no supported by the selected interface");
                return DaliResults.Fail;
            }

            DaliResults res = DaliResults.Fail;
            
            try
            {
                byte[] cmd = new byte[] { address, data[0] };
                // Clears a signal left by earlier bytes, so the wait below only sees a reply to
                // this frame.
                DataReceivedEvent.Reset();

                Sck.Send(cmd, 0, cmd.Length, System.Net.Sockets.SocketFlags.None);
                if (sendTwice)
                    Sck.Send(cmd, 0, cmd.Length, System.Net.Sockets.SocketFlags.None);

                if (DataReceivedEvent.WaitOne(CommTimeout, false))
                {
                    // The receive callback fills only index 0, one byte at a time, so this is the
                    // byte it stored most recently.
                    lastQueryResult = receiveBuffer[0];
                    res = DaliResults.Success;
                }
                else
                {
                    lastQueryResult = -1;
                    res = DaliResults.NoDataAvail;
                }
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                Logger.Instance.Log(Severity.Info, ToString(), "Receiving data via TCP error: " + ex.Message + "(" + ex.ErrorCode.ToString() + ")");
                busStatus = BusStatus.Error;                    
            }
            catch
            { 
                // Dont care - we'll time-out anyway
            }

            Logger.Instance.Log(Severity.Debug, ToString(), string.Format("IDali.Write: 0x{0:x} 0x{1:x}, Sendtwice: {2}, result: {3}", address, data, sendTwice, res));
            return res;
        }        

        /// <summary>
        /// A stored value of 0 or more is returned as data with Success. -4 gives Collision, and
        /// any other negative value gives NoDataAvail with data 0.
        /// </summary>
        DaliResults IDali.Read(ref byte data)
        {
            DaliResults ret = DaliResults.NoDataAvail;

            data = 0;

            if (lastQueryResult >= 0)
            {
                // Data Received
                data = (byte)lastQueryResult;
                ret = DaliResults.Success;
            }

            if (lastQueryResult == -4)
                ret = DaliResults.Collision;

            Logger.Instance.Log(Severity.Debug, ToString(), string.Format("IDali.Read: 0x{0:x}, result: {1}", data, ret));
            return ret;
        }

        public Int16 V_High { get; set; }

        public Int16 V_Low { get; set; }

        public byte RiseTime { get; set; }

        public byte FallTime { get; set; }

        public UInt16 HighTime { get; set; }

        public UInt16 LowTime { get; set; }

        public UInt16 postTxDelay { get; set; }

        public uint SendTwiceTime { get; set; }

        public string ResourceDescription
        {
            get { return resourceDescription; }
        }

        /// <summary>
        /// Returns false at the first property that differs from a new Dali_OFF; postTxDelay is not
        /// compared.
        /// </summary>
        public bool CheckProperties()
        {
            // Check Voltages
            if (V_High != new Dali_OFF().V_High)
                return false;

            if (V_Low != new Dali_OFF().V_Low)
                return false;

            // Check time Parameters            
            if (FallTime != new Dali_OFF().FallTime)
                return false;

            if (RiseTime != new Dali_OFF().RiseTime)
                return false;

            if (SendTwiceTime != new Dali_OFF().SendTwiceTime)
                return false;

            if (HighTime != new Dali_OFF().HighTime)
                return false;

            if (LowTime != new Dali_OFF().LowTime)
                return false;

            return true;
        }

        /// <summary>
        /// Runs no test: diag is always 0 and the result always true.
        /// </summary>
        public bool RunDiagnostics(out byte diag)
        {
            diag = 0;
            return true;
        }
    }
}
