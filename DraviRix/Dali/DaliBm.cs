/*
 * Drives a DALI bus through a serial adaptor at 19200 baud. Write packs one address byte and one
 * data byte into a seven-byte packet with an XOR check, waits for a three-byte reply and decodes
 * its status into lastQueryResult. Read later turns that stored value into a result and a byte, so
 * a Read reports only the most recent Write. Both return without touching the port until the bus
 * is started.
 */
using DraviRix.Generic;
using System;
using System.Linq;

namespace DraviRix.Dali
{
    class DaliBm : SerialBus, IDali
    {
        /// <summary>
        /// Longest wait, in milliseconds, for the reply signal after each packet.
        /// </summary>
        private const int CommTimeout = 300;

        /// <summary>
        /// Reply status values; only the low two bits of the status byte are compared with them.
        /// </summary>
        private const byte STATUS_OK = 0;
        private const byte DALI_DATA = 1;
        private const byte DALI_ANSWER_NO = 2;
        private const byte DALI_CRC_ERROR = 3;

        /// <summary>
        /// Markers kept in lastQueryResult; being negative, they cannot clash with a real answer
        /// byte of 0 to 255.
        /// </summary>
        private const int DaliNoAnswer = -1;
        private const int DaliCollision = -2;

        public DaliBm(string resourceDescription, int busId)
            : base(resourceDescription, busId)
        {
            Logger.Instance.Log(Severity.Trace, ToString(), "Creating a " + GetType().ToString() + " DALI adaptor");

            string prefix = "DALI_BM::";
            // The port name is whatever follows the last prefix, so "DALI_BM::COM3" gives start
            // index 0 + 9 and port "COM3".
            serialPort.PortName = resourceDescription.Substring(resourceDescription.LastIndexOf(prefix) + prefix.Length);
            serialPort.BaudRate = 19200;
            serialPort.RtsEnable = true;
            serialPort.DtrEnable = false;
            // Every reply must be exactly three bytes: status, answer and a check byte.
            ExpectedReturnBytes = 3;

            Probe();
        }

        #region IDali Members

        /// <summary>
        /// Only a single data byte is accepted; a wrong length, settings that differ from the
        /// defaults or a bus that is not started all give Fail before anything is sent.
        /// </summary>
        DaliResults IDali.Write(byte address, byte[] data, bool sendTwice)
        {
            if (data.Length != 1)
            {
                Logger.Instance.Log(Severity.Fatal, ToString(), "Only 16 bit forward frame is supported by the selected interface");
                return DaliResults.Fail;
            }

            if (!CheckProperties())
            {
                return DaliResults.Fail; // unknown problem
            }

            DaliResults retval = DaliResults.Fail;

            if (!started)
            {
                return retval;
            }

            // Cleared before sending so a later Read never returns an answer left by an earlier
            // Write.
            lastQueryResult = DaliNoAnswer;
            try
            {
                byte cmd = 0;
                byte flags = 0;
                byte busy = 0;
                byte extra = 0;
                byte recipient = address;
                byte dali_packet = data[0];
                byte crc = 0;
                // With the first four bytes zero the check equals address ^ data, so address 0xFE
                // with data 0x05 gives 0xFB.
                crc = (byte)(cmd ^ flags ^ busy ^ extra ^ recipient ^ dali_packet);
                byte[] cmd_buffer = new byte[] { cmd, flags, busy, extra, recipient, dali_packet, crc };

                // A second try runs only if the first left retval at Success, since the loop
                // breaks on any other result.
                int tries = (sendTwice ? 2 : 1);
                for (int i = 0; i < tries; ++i)
                {
                    // Reset before sending so a signal left from an earlier reply cannot end the
                    // wait early.
                    DataReceivedEvent.Reset();
                    serialPort.Write(cmd_buffer, 0, cmd_buffer.Length);
                    // The wait's own result is ignored; the pending byte count alone decides
                    // whether a reply arrived.
                    DataReceivedEvent.WaitOne(CommTimeout, false);
                    if (serialPort.BytesToRead == ExpectedReturnBytes)
                    {
                        byte status = (byte)serialPort.ReadByte();
                        byte answer = (byte)serialPort.ReadByte();
                        byte check = (byte)serialPort.ReadByte();
                        // The check byte must equal status XOR answer, otherwise the attempt is
                        // dropped and retval stays Fail.
                        if (check != (status ^ answer))
                        {
                            Logger.Instance.Log(Severity.Error, ToString(), "CRC error in data received from serial port");
                        }
                        else if (((status & 0x03) != STATUS_OK)
                            && ((status & 0x03) != DALI_DATA)
                            && ((status & 0x03) != DALI_ANSWER_NO)
                            && ((status & 0x03) != DALI_CRC_ERROR))
                        {
                            Logger.Instance.Log(Severity.Error, ToString(), "Invalid data received from DALI adaptor");
                        }
                        else
                        {
                            // Only DALI_DATA stores the answer, and a CRC status paired with
                            // answer 3 records a collision; STATUS_OK and DALI_ANSWER_NO leave
                            // DaliNoAnswer, yet every accepted status counts as Success for the
                            // write.
                            if ((status & 0x03) == DALI_DATA)
                            {
                                lastQueryResult = answer;
                            }
                            else if (((status & 0x03) == DALI_CRC_ERROR) && (answer == DALI_CRC_ERROR))
                            {
                                lastQueryResult = DaliCollision;
                            }
                            retval = DaliResults.Success;
                        }
                    }
                    else
                    {
                        // Any other byte count is drained so stray bytes cannot be read as part of
                        // the next reply.
                        while (serialPort.BytesToRead > 0)
                        {
                            serialPort.ReadByte();
                        }
                    }
                    if (retval != DaliResults.Success)
                    {
                        break;
                    }
                }
            }
            catch
            {
            }

            Logger.Instance.Log(Severity.Debug, ToString(), String.Format("IDali.Write: 0x{0:x} 0x{1:x}, Sendtwice: {2}, result: {3}", address, data[0], sendTwice, retval));

            return retval;
        }

        /// <summary>
        /// Reports the outcome stored by the last Write: an answer of 0 to 255 gives Success with
        /// that byte, a collision gives Collision, and anything else gives NoDataAvail with data 0.
        /// </summary>
        DaliResults IDali.Read(ref byte data)
        {
            DaliResults retval = DaliResults.NoDataAvail;

            if (!started)
            {
                return retval;
            }

            data = 0x00;

            if (lastQueryResult >= 0x00)
            {
                retval = DaliResults.Success;
                data = (byte)lastQueryResult;
            }
            else if (lastQueryResult == DaliCollision)
            {
                retval = DaliResults.Collision;
            }

            Logger.Instance.Log(Severity.Debug, ToString(), string.Format("IDali.Read: 0x{0:X2}, result: {1}", data, retval));

            return retval;
        }

        #endregion

        /// <summary>
        /// Each setting must equal the value on a fresh Dali_OFF, so Write works only while the
        /// default waveform settings are in place.
        /// </summary>
        public bool CheckProperties()
        {
            if (V_High != new Dali_OFF().V_High) return false;
            if (V_Low != new Dali_OFF().V_Low) return false;
            if (FallTime != new Dali_OFF().FallTime) return false;
            if (RiseTime != new Dali_OFF().RiseTime) return false;
            if (HighTime != new Dali_OFF().HighTime) return false;
            if (LowTime != new Dali_OFF().LowTime) return false;
            if (SendTwiceTime != new Dali_OFF().SendTwiceTime) return false;

            return true;
        }

		/// <summary>
		/// Always succeeds and reports a diagnostic byte of 0.
		/// </summary>
		public bool RunDiagnostics(out byte diag)
        {
            diag = 0x00;

            return true;
        }
    }
}
