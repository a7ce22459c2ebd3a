/*
 * Drives a DALI bus through a serial gateway at 19200 baud. IDali.Write builds a three-byte
 * message: a send-mode byte, the address and one data byte. The private Write sends it and reads
 * the two-byte reply into lastQueryResult, negating any error status. IDali.Read then maps the
 * stored value from the most recent Write to data, Collision or NoDataAvail.
 */
using System;
using DraviRix.Generic;

namespace DraviRix.Dali
{    
    class LichtVisionGatewayDali : SerialBus, IDali
    {
        /// <summary>
        /// Milliseconds Write waits after sending; the reads that follow go ahead whether or not
        /// the wait was signalled.
        /// </summary>
        const int CommTimeout = 300;

        const byte DALIDRV_LICHTVISION_SEND_AUTO = 0x00;
        const byte DALIDRV_LICHTVISION_SEND_TWICE = 0x21;
        const byte DALIDRV_LICHTVISION_SEND_ONCE  = 0xF6;

        /// <summary>
        /// Reply status codes. A non-zero code is stored negated, so 0x04 becomes -4 and 0x01
        /// becomes -1.
        /// </summary>
        const byte DALIDRV_LICHTVISION_RCV_DALI = 0x00;
        const byte DALIDRV_LICHTVISION_RCV_TIMEOUT = 0x01;
        const byte DALIDRV_LICHTVISION_RCV_BUSFAIL = 0x02;
        const byte DALIDRV_LICHTVISION_RCV_FRAMEERR = 0x04;

        public LichtVisionGatewayDali(string resourceDescription, int busId) :
            base(resourceDescription, busId)
        {
            // IDali
            Logger.Instance.Log(Severity.Info, ToString(), "Creating a " + GetType().ToString() + " DALI adaptor");
            string prefix = "LICHTVISION_GATEWAY::";
            // For "LICHTVISION_GATEWAY::COM3" the port name becomes "COM3".
            serialPort.PortName = resourceDescription.Substring(resourceDescription.LastIndexOf(prefix) + prefix.Length);
            serialPort.BaudRate = 19200;
            
            Probe();          
        }
        
        DaliResults IDali.Write(byte address, byte[] data, bool sendTwice)
        {
            DaliResults ret = DaliResults.Success;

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

            // Preamble
            byte[] buf = new byte[data.Length + 2];
            // Layout: buf[0] is the send mode, buf[1] the address and buf[2] the data byte.
            buf[1] = address;
            Array.Copy(data, 0, buf, 2, data.Length);                

            // Command
            if (sendTwice)
                buf[0] = DALIDRV_LICHTVISION_SEND_TWICE;
            else
            {
                // The frame is decoded to learn whether it is a send-twice command even though the
                // caller did not request that.
                IDaliObject daliObject = DaliUtils.Convert(address, data[0]);
                if (daliObject.SendTwice)
                {
                    // For such frames a fixed three-byte message goes out first. Only if it
                    // succeeds is the frame sent in send-twice mode; otherwise buf[0] stays 0,
                    // which is the auto mode.
                    ret = Write(new byte[] { DALIDRV_LICHTVISION_SEND_ONCE, 0x00, 0xFF });
                    if (ret == DaliResults.Success)
                        buf[0] = DALIDRV_LICHTVISION_SEND_TWICE;
                }
                else
                    buf[0] = DALIDRV_LICHTVISION_SEND_AUTO;
            }

            // Send the query to the DALI gateway
            ret = Write(buf);
            
            Logger.Instance.Log(Severity.Debug, ToString(), string.Format("IDali.Write: 0x{0:x} 0x{1:x}, Sendtwice: {2}, result: {3}", address, data, sendTwice, ret));
            return ret;
        }

        /// <summary>
        /// Returns Fail without sending when the port is not started. Success means only that both
        /// reply bytes were read: the first is the status and the second the answer.
        /// </summary>
        private DaliResults Write(byte[] buf)
        {
            DaliResults ret = DaliResults.Fail;                                        

            if (!started)
                return ret;

            DataReceivedEvent.Reset();

            serialPort.Write(buf, 0, buf.Length);
            DataReceivedEvent.WaitOne(CommTimeout, false);

            try
            {
                int error_code = serialPort.ReadByte();                
                lastQueryResult = serialPort.ReadByte();
                if (error_code != DALIDRV_LICHTVISION_RCV_DALI)
                    lastQueryResult = -error_code;
                ret = DaliResults.Success;
            }
            catch
            {
                // A failed read stores -1, so Read gives NoDataAvail, and this call returns Fail.
                lastQueryResult = -1;                
            }

            return ret;
        }

        /// <summary>
        /// Values 0 to 255 are answers, -4 gives Collision, and other negatives give NoDataAvail.
        /// On a bus that is not started, data is left unchanged.
        /// </summary>
        DaliResults IDali.Read(ref byte data)
        {            
            DaliResults ret = DaliResults.NoDataAvail;
            
            // Check if the bus is open
            if (!started)
                return ret;

            data = 0;

            if (lastQueryResult >= 0)
            {
                // Data Received
                data = (byte)lastQueryResult;
                ret = DaliResults.Success;
            }
            else if (lastQueryResult == -DALIDRV_LICHTVISION_RCV_FRAMEERR)
                ret = DaliResults.Collision;

            Logger.Instance.Log(Severity.Debug, ToString(), string.Format("IDali.Read: 0x{0:x}, result: {1}", data, ret));
            return ret;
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
            if (HighTime != new Dali_OFF().HighTime)
                return false;

            if (LowTime != new Dali_OFF().LowTime)
                return false;

            if (FallTime != new Dali_OFF().FallTime)
                return false;

            if (RiseTime != new Dali_OFF().RiseTime)
                return false;

            if (SendTwiceTime != new Dali_OFF().SendTwiceTime)
                return false;

            return true;
        }

        public bool RunDiagnostics(out byte diag)
        {
            diag = 0;
            return true;
        }
    }
}
