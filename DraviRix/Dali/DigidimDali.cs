/*
 * Drives a DALI adaptor over a 19200 baud serial port. Each 16 bit forward frame is wrapped in a
 * four byte request, and the adaptor's reply is parsed inside the same Write call. Write stores
 * any query answer or collision in lastQueryResult. Read only translates that stored value without
 * touching the port, so it reports on the most recent Write.
 */
using System;
using System.Text;
using System.IO.Ports;
using DraviRix.Generic;
using DraviRix.Utilities;

namespace DraviRix.Dali
{
    class DigidimDali :
        SerialBus,
        IDali
    {
        // Reply time: 300 ms nominal, 20 ms minimum, 1000 ms maximum. The timeout of 3000 ms
        // is three times that maximum.
        private const int CommTimeout = 3000;

        public DigidimDali(string resourceDescription, int busId)
            : base(resourceDescription, busId)
        {
            Logger.Instance.Log(Severity.Info, ToString(), "Creating a " + this.GetType().ToString() + " DALI adaptor");
            string prefix = "DIGIDIM_DALI::";

            // "DIGIDIM_DALI::COM5" yields port name COM5.
            this.serialPort.PortName = resourceDescription.Substring(resourceDescription.LastIndexOf(prefix) + prefix.Length);
            this.serialPort.BaudRate = 19200;
        }

        #region IDali Members

        DaliResults IDali.Write(byte address, byte[] data, bool sendTwice)
        {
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

            // Leftover bytes are discarded so the first bytes read below belong to this request's
            // reply.
            while (this.serialPort.BytesToRead > 0)
            {
                // flush buffer first
                this.serialPort.ReadByte();
            }

            byte[] daliFrame = new byte[4] {
                0x03
                ,0xD1
                ,address
                ,data[0]
            };

            // The second request byte is 0xD1 for a repeated frame and 0x51 otherwise.
            if (false == sendTwice)
            {
                daliFrame[1] = 0x51;
            }

            // The frame is decoded only to learn whether it is a query. If it is, 4 is added,
            // giving 0xD5 or 0x55; a frame that matches no command goes out unchanged.
            IDaliObject daliObject = DaliUtils.Convert(address, data[0]);
            if ((null != daliObject) && daliObject.Query)
            {
                daliFrame[1] += 4;
            }

            DataReceivedEvent.Reset();
            this.serialPort.Write(daliFrame, 0, daliFrame.Length);
            DataReceivedEvent.WaitOne(CommTimeout, false);

            // This loop gives up with Fail if fewer than two bytes arrive within CommTimeout.
            DateTime replyDeadline = DateTime.Now.AddMilliseconds(CommTimeout);
            // The deadline starts after the first wait, so in the worst case Write blocks for
            // about two CommTimeout periods (around 6000 ms) before returning Fail.
            while (this.serialPort.BytesToRead < 2)
            {
                if (DateTime.Now > replyDeadline)
                {
                    Logger.Instance.Log(Severity.Error, ToString(), "No reply received from the DALI adaptor");
                    return DaliResults.Fail;
                }
                DataReceivedEvent.WaitOne(CommTimeout, false);
            }

            // The first reply byte is tested as a length and the second as a result code.
            int errLenByte = this.serialPort.ReadByte();
            int resultByte = this.serialPort.ReadByte();

            // A one byte reply is accepted only with code 0x64; any other code returns Fail.
            if ((errLenByte == 0x01) && (resultByte != 0x64))
            {
                return DaliResults.Fail;
            }

            // -1 means no answer and -2 a collision, which Read maps to NoDataAvail and Collision.
            // With code 0x6D the next byte is the answer, so reply 0x02, 0x6D, 0x80 stores 0x80.
            lastQueryResult = -1;
            if (errLenByte > 1)
            {
                if (resultByte == 0x6C)
                {
                    lastQueryResult = -2;
                }
                else if (resultByte == 0x6D)
                {
                    lastQueryResult = this.serialPort.ReadByte();
                }
            }

            // Extra bytes are discarded so they cannot be taken as the start of the next reply.
            while (this.serialPort.BytesToRead > 0)
            {
                // flush buffer
                this.serialPort.ReadByte();
            }

            return DaliResults.Success;
        }

        /// <summary>
        /// Returns the result stored by the last Write; data is only changed on Success.
        /// </summary>
        DaliResults IDali.Read(ref byte data)
        {
            if (lastQueryResult == -1)
            {
                return DaliResults.NoDataAvail;
            }
            else if (lastQueryResult == -2)
            {
                return DaliResults.Collision;
            }
            data = (byte)lastQueryResult;
            return DaliResults.Success;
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
