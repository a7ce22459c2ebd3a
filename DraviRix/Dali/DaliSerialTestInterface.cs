/*
 * Sends each 16 bit DALI forward frame as two raw bytes on a 9600 baud serial port and reads back
 * a single reply byte. Write empties the input buffer and resets DataReceivedEvent before sending.
 * Read then waits on that event for up to CommTimeout and takes the next byte, so a reply is only
 * seen when Read follows the Write it belongs to. Both return early while started is false.
 */
using System;
using System.IO.Ports;
using DraviRix.Generic;
using DraviRix.Utilities;
using System.Windows.Forms;

namespace DraviRix.Dali
{
    class DaliSerialTestInterface :
        SerialBus,
        IDali
    {
        // 200 miliseconds nominal
        // 150 miliseconds minimum
        // 400 miliseconds maximum
        private const int CommTimeout = 300;

        public DaliSerialTestInterface(string resourceDescription, int busId)
            : base(resourceDescription, busId)
        {
            Logger.Instance.Log(Severity.Info, ToString(), "Creating a " + this.GetType().ToString() + " DALI adaptor");
            string prefix = "DALI_SERIAL_TEST::";

            // Keeps the text after the last "DALI_SERIAL_TEST::", so "DALI_SERIAL_TEST::COM3"
            // opens COM3.
            this.serialPort.PortName = resourceDescription.Substring(resourceDescription.LastIndexOf(prefix) + prefix.Length);
            this.serialPort.BaudRate = 9600;
            Probe();
        }

        #region IDali Members

        public DaliResults Write(byte address, byte[] data, bool sendTwice)
        {
            // The two byte frame has room for one opcode only, so a 24 bit frame with instance and
            // opcode returns Fail before anything is sent.
            if (data.Length != 1)
            {
                Logger.Instance.Log(Severity.Error, ToString(),
                    "Only 16 bit forward frame is supported by the selected interface");
                return DaliResults.Fail;
            }
            if (false == CheckProperties())
            {
                return DaliResults.Fail;
            }

            DaliResults result = DaliResults.Fail;

            if (false == started)
            {
                return result;
            }

            // Any exception from the port is swallowed and leaves result at Fail.
            try
            {
                byte[] frame = new byte[2] { address, data[0] };
                DataReceivedEvent.Reset();
                // Draining old bytes here means the byte Read takes next is the reply to this
                // frame, not one left over from earlier traffic.
                while (this.serialPort.BytesToRead > 0)
                {
                    lastQueryResult = this.serialPort.ReadByte();
                }
                this.serialPort.Write(frame, 0, frame.Length);
                // The repeat goes out straight after the first copy, with no wait in between on
                // this side.
                if (sendTwice)
                {
                    this.serialPort.Write(frame, 0, frame.Length);
                }
                result = DaliResults.Success;
            }
            catch
            {
            }

            Logger.Instance.Log(Severity.Verbose, ToString(),
                string.Format("IDali.Write: 0x{0:X2} 0x{1:X2}, Sendtwice: {2}, result: {3}", address, data[0], sendTwice,
                    result)
                );
            return result;
        }

        public DaliResults Read(ref byte data)
        {
            DaliResults result = DaliResults.NoDataAvail;


            if (false == started)
            {
                return result;
            }

            // Resetting to -1 first means a Read with no byte available reports NoDataAvail, not
            // an older value.
            lastQueryResult = -1;
            data = 0;
            // The return value of WaitOne is ignored; the byte count below decides whether a reply
            // arrived.
            DataReceivedEvent.WaitOne(CommTimeout, false);
            if (this.serialPort.BytesToRead > 0)
            {
                lastQueryResult = this.serialPort.ReadByte();
            }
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
        /// Compares five bus level and timing properties with those of a new Dali_OFF; any
        /// difference makes Write return Fail.
        /// </summary>
        public bool CheckProperties()
        {
            if (this.V_High != new Dali_OFF().V_High)
            {
                return false;
            }
            if (this.V_Low != new Dali_OFF().V_Low)
            {
                return false;
            }
            if (this.FallTime != new Dali_OFF().FallTime)
            {
                return false;
            }
            if (this.RiseTime != new Dali_OFF().RiseTime)
            {
                return false;
            }
            if (this.SendTwiceTime != new Dali_OFF().SendTwiceTime)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Reports success with diagnostic byte 0 without using the port.
        /// </summary>
        public bool RunDiagnostics(out byte diag)
        {
            diag = 0x00;
            return true;
        }
        #endregion
    }
}
