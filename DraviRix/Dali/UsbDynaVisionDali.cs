/*
 * Drives a DALI bus through a serial adaptor at 9600 baud. WriteEx sends one three-byte message
 * and reads back an answer byte and a status byte into lastQueryResult. IDali.Write calls it once,
 * or twice for send-twice frames. IDali.Read then turns the stored value into data and a result.
 */
using System;
using DraviRix.Generic;


namespace DraviRix.Dali
{
    class UsbDynaVisionDali : SerialBus, IDali
    {
        const int CommTimeout = 300;
        /// <summary>
        /// Both markers are negative, so neither can be mistaken for an answer byte, which is
        /// always 0 to 255.
        /// </summary>
        const int DaliNoAnswer = -1;
        const int DaliCollision = -2;

        public UsbDynaVisionDali(string resourceDescription, int busId) :
            base(resourceDescription, busId)
        {
            // IDali
            Logger.Instance.Log(Severity.Info, ToString(), "Creating a " + GetType().ToString() + " DALI adaptor");
            string prefix = "DYNA_VISION_DALI::";
            serialPort.PortName = resourceDescription.Substring(resourceDescription.LastIndexOf(prefix) + prefix.Length);
            serialPort.BaudRate = 9600;

            Probe();
        }

        /// <summary>
        /// Sends 0xC0, the address and the command, then reads the answer byte before the status
        /// byte. Status 0xC0 keeps the answer, 0xA0 stores DaliNoAnswer, and any other status
        /// stores DaliCollision. A read that throws stores DaliNoAnswer and returns Fail.
        /// </summary>
        private DaliResults WriteEx(byte address, byte command, bool sendTwice)
        {
            DaliResults res = DaliResults.Fail;
            byte[] buf = new byte[] { 0xC0, address, command };            
            DataReceivedEvent.Reset();

            serialPort.Write(buf, 0, buf.Length);            
            // The wait result is ignored; the reads below decide the outcome.
            DataReceivedEvent.WaitOne(CommTimeout, false);

            try
            {
                lastQueryResult = serialPort.ReadByte();
                int daliResult = serialPort.ReadByte();

                // Interpret even if is sendtwice, because we don't expect an answer anyway
                if (daliResult != 0xC0)
                {
                    if (daliResult == 0xA0)
                        lastQueryResult = DaliNoAnswer;
                    else
                        lastQueryResult = DaliCollision;
                }
                res = DaliResults.Success;
            }
            catch
            {
                lastQueryResult = DaliNoAnswer;
            }

            return res;
        }

        DaliResults IDali.Write(byte address, byte[] command, bool sendTwice)
        {            
            // Only 16 bit frames are supported
            if (command.Length != 1)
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

            // Checked after the length and property tests, so those failures are logged even on a
            // bus that is not started.
            if (!started)
                return res;
            
            // For send-twice frames the message goes out a second time, and the second call's
            // result and stored reply replace the first's.
            res = WriteEx(address, command[0], sendTwice);

            // Second Transmission
            if (sendTwice)
                res = WriteEx(address, command[0], sendTwice);

            Logger.Instance.Log(Severity.Debug, ToString(), string.Format("IDali.Write: 0x{0:X2} 0x{1:X2}, Sendtwice: {2}, result: {3}", address, command, sendTwice, res));
            return res;
        }        

        DaliResults IDali.Read(ref byte data)
        {
            DaliResults ret = DaliResults.NoDataAvail;

            // Check if the bus is open
            if (!started)
                return ret;

            data = 0;

            // Only DaliNoAnswer gives NoDataAvail; every other stored value is cast to a byte and
            // reported as Success.
            if (lastQueryResult != DaliNoAnswer)
            {
                // Data Received
                ret = DaliResults.Success;
                data = (byte)lastQueryResult;
            }

            Logger.Instance.Log(Severity.Debug, ToString(), string.Format("IDali.Read: 0x{0:X2}, result: {1}", data, ret));
            return ret;
        }        

        /// <summary>
        /// Unlike the other adaptors' checks, postTxDelay must also equal the Dali_OFF value here.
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

            if (HighTime != new Dali_OFF().HighTime)
                return false;

            if (LowTime != new Dali_OFF().LowTime)
                return false;

            if (SendTwiceTime != new Dali_OFF().SendTwiceTime)
                return false;

            if (postTxDelay != new Dali_OFF().postTxDelay)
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
