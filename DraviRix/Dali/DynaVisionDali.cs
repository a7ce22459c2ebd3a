/*
 * Drives a DALI adaptor over a 9600 baud serial port, sending each 16 bit forward frame as two raw
 * bytes. A two byte reply is read after every copy sent. Write keeps the first reply byte in
 * lastQueryResult when the second is 0xAA, and sets it to -1 otherwise. Read returns that stored
 * value without reading the port. Both return early while started is false.
 */
using System;
using System.IO.Ports;
using DraviRix.Generic;
using DraviRix.Utilities;

namespace DraviRix.Dali
{
    class DynaVisionDali :
        SerialBus,
        IDali
    {
        // 200 miliseconds nominal
        // 150 miliseconds minimum
        // 400 miliseconds maximum
        private const int CommTimeout = 300;

        public DynaVisionDali(string resourceDescription, int busId)
            : base(resourceDescription, busId)
        {
            Logger.Instance.Log(Severity.Info, ToString(), "Creating a " + this.GetType().ToString() + " DALI adaptor");
            string prefix = "DYNA_VISION_DALI::";

            // "DYNA_VISION_DALI::COM4" yields port name COM4.
            this.serialPort.PortName = resourceDescription.Substring(resourceDescription.LastIndexOf(prefix) + prefix.Length);
            this.serialPort.BaudRate = 9600;
            Probe();
        }

        #region IDali Members

        DaliResults IDali.Write(byte address, byte[] command, bool sendTwice)
        {
            if (command.Length != 1)
            {
                Logger.Instance.Log(Severity.Error, ToString(),
                    "Only 16 bit forward frame is supported by the selected interface");
                return DaliResults.Fail;
            }
            // Rejects any bus level or timing setting that differs from a new Dali_OFF.
            if (false == CheckProperties())
            {
                Logger.Instance.Log(Severity.Error, ToString(),
                    "Used a Wrong value which is perhaps no supported by the selected interface");
                return DaliResults.Fail;
            }

            DaliResults result = DaliResults.Fail;

            if (false == started)
            {
                return result;
            }

            // An exception anywhere in the exchange sets lastQueryResult to -1 and leaves result
            // at Fail.
            try
            {
                byte[] frame = new byte[2] { address, command[0] };
                DataReceivedEvent.Reset();
                this.serialPort.Write(frame, 0, frame.Length);
                // The result of WaitOne is ignored; the reads below run whether or not the event
                // was set.
                DataReceivedEvent.WaitOne(CommTimeout, false);
                // The first reply byte is the answer, and the second must be 0xAA for it to be
                // kept.
                lastQueryResult = this.serialPort.ReadByte();
                if(0xAA != this.serialPort.ReadByte())
                {
                    lastQueryResult = -1;
                }
                // With sendTwice, the frame goes out again and the second reply replaces the
                // first, so only the second copy's answer is kept.
                if (sendTwice)
                {
                    this.serialPort.Write(frame, 0, frame.Length);
                    lastQueryResult = this.serialPort.ReadByte();
                    if(0xAA != this.serialPort.ReadByte())
                    {
                        lastQueryResult = -1;
                    }
                }
                // Success means every write and read finished without an exception, even when
                // lastQueryResult is -1 because the check byte differed.
                result = DaliResults.Success;
            }
            catch
            {
                lastQueryResult = -1;
            }

            Logger.Instance.Log(Severity.Verbose, ToString(),
                string.Format("IDali.Write: 0x{0:X2} 0x{1:X2}, Sendtwice: {2}, result: {3}", address, command[0], sendTwice,
                    result)
                );
            return result;
        }

        DaliResults IDali.Read(ref byte data)
        {
            DaliResults result = DaliResults.NoDataAvail;


            if (false == started)
            {
                return result;
            }

            // data is cleared first, so it holds 0 whenever NoDataAvail is returned.
            data = 0;
            if (-1 != lastQueryResult)
            {
                result = DaliResults.Success;
                data = (byte)lastQueryResult;
            }

            Logger.Instance.Log(Severity.Verbose, this.ToString(),
                string.Format("IDali.Read: 0x{0:X2}, result: {1}", data, result)
                );
            return result;
        }
        /// <summary>
        /// Compares seven bus level and timing properties with a new Dali_OFF; any mismatch makes
        /// Write return Fail.
        /// </summary>
        public bool CheckProperties()
        {
            if(this.V_High != new Dali_OFF().V_High)
            {
                return false;
            }
            if(this.V_Low != new Dali_OFF().V_Low)
            {
                return false;
            }
            if(this.FallTime != new Dali_OFF().FallTime)
            {
                return false;
            }
            if(this.RiseTime != new Dali_OFF().RiseTime)
            {
                return false;
            }
            if(this.HighTime != new Dali_OFF().HighTime)
            {
                return false;
            }
            if(this.LowTime != new Dali_OFF().LowTime)
            {
                return false;
            }
            if(this.SendTwiceTime != new Dali_OFF().SendTwiceTime)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns diagnostic byte 0 without contacting the adaptor.
        /// </summary>
        public bool RunDiagnostics(out byte diag)
        {
            diag = 0x00;
            return true;
        }
        #endregion
    }
}
