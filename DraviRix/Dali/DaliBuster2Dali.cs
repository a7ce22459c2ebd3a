/*
 * Sends DALI frames as a raw bit stream through DaliBuster2CommStack.Instance(deviceId). Write
 * passes the address and data bytes through Utils.SwapBits, bi-phase encodes them, repacks them
 * shifted by two bits into a 40-byte buffer and sends them with the configured timing. It then
 * polls the device's DALI result object until the device stops waiting and keeps the outcome in
 * answer, so each Read reports the latest Write. Start and Stop record bus status, and
 * RunDiagnostics reads an error byte once the hardware check passes.
 */
using DraviRix.DaliBuster2Driver;
using DraviRix.Generic;
using DraviRix.Utilities;
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Threading;

namespace DraviRix.Dali
{
    public class DaliBuster2Dali : IDaliBuster2Dali
    {
        /// <summary>
        /// Negative markers stored in answer; they cannot clash with a reply byte of 0 to 255.
        /// </summary>
        private const int no_reply = -1;
        private const int framing_error = -2;
        private const int invalid_nr_bits = -3;

        protected int busId;
        private string resourceDescription;
        /// <summary>
        /// Set only by Start and Stop; holds the enum's default value before either is called.
        /// </summary>
        private BusStatus busStatus;
        /// <summary>
        /// Starts at 0, so a Read before any Write returns Success with data 0.
        /// </summary>
        private int answer;

        protected int deviceId = -1;
        string logDir = "";

        private enum IDaliResult
        {
            IDALI_WAIT_FOR_REPLY = 0,
            IDALI_SUCCESS = 1,
            IDALI_NO_REPLY = 2,
            IDALI_FRAMING_ERROR = 3,
            IDALI_INVALID_NR_BITS = 4,
        }


        public DaliBuster2Dali(string resourceDescription, int busId)
        {
            Logger.Instance.Log(Severity.Trace, ToString(), "Creating a " + GetType().ToString() + " DALI adaptor");
            this.resourceDescription = resourceDescription;
            // A bad description is only logged and leaves deviceId at -1.
            if (!EvaluateDaliBusterResourceDesc(resourceDescription, ref deviceId, ref logDir))
            {
                Logger.Instance.Log(Severity.Trace, ToString(), "Could not evaluate " + resourceDescription);
            }
            // Only these two settings are copied; the other six keep their type defaults, and
            // CheckProperties compares all eight with Dali_OFF, so Write succeeds only if those
            // defaults match or the caller sets them.
            SendTwiceTime = new Dali_OFF().SendTwiceTime;
            postTxDelay = new Dali_OFF().postTxDelay;
        }

        public DaliResults Write(byte address, byte[] data, bool sendTwice)
        {
            int i = 0;
            DaliResults res = DaliResults.Success;
            ObjIDaliResultRequest dali_result_request = new ObjIDaliResultRequest();

            if (!CheckProperties())
            {
                Logger.Instance.Log(Severity.Fatal, ToString(), "Used a Wrong value which is perhaps no supported by the selected interface");
                return DaliResults.Fail;
            }

            // Reset first so that any failure below leaves Read reporting NoDataAvail rather than
            // an older answer.
            answer = no_reply;

            // Frame layout: the address byte, then each data byte, every one passed through
            // Utils.SwapBits.
            byte[] frameBytes = new byte[data.Length + 1];
            frameBytes[0] = Utils.SwapBits(address);

            for (i = 0; i < data.Length; ++i)
            {
                frameBytes[i + 1] = Utils.SwapBits(data[i]);
            }

            byte[] biPhasedBuffer = DaliBuster2Utils.BiPhase(frameBytes);


            // Fixed at 40 bytes, and the loop below fills biPhasedBuffer.Length + 1 of them, so
            // the bi-phase output may be at most 39 bytes.
            byte[] daliBits = new byte[40];

            i = 0;
            // Each output byte takes the low two bits of the previous swapped byte as its top bits
            // and the top six bits of the current one below them, so the whole stream moves by two
            // bit positions.
            for (; i <= biPhasedBuffer.Length; ++i)
            {
                if (i == 0)
                {
                    // After the byte cast only the low bits of 0xFD << 6 survive, so the first
                    // byte is 0x40 plus the top six bits of the first swapped byte.
                    daliBits[i] = (byte)(((0xFD) << 6) + 0x00 + (Utils.SwapBits(biPhasedBuffer[i]) >> 2));
                }
                else if (i == biPhasedBuffer.Length)
                {
                    // The last byte holds the final two bits of the last swapped byte followed by
                    // six set bits.
                    daliBits[i] = (byte)((Utils.SwapBits((biPhasedBuffer[i - 1])) << 6) + 0x3F);
                }
                else
                {
                    daliBits[i] = (byte)((Utils.SwapBits((biPhasedBuffer[i - 1])) << 6) + (Utils.SwapBits((biPhasedBuffer[i])) >> 2));
                }
            }


            ObjIDaliWriteRequest dali_request = new ObjIDaliWriteRequest();
            // i ends at biPhasedBuffer.Length + 1, the number of bytes filled, so four bi-phase
            // bytes give five buffer bytes and a count of 5 * 8 - 2 = 38 bits.
            dali_request.count = (byte)(i * 8 - 2);
            // postTxDelay goes out as the time to wait for an answer, and sendTwice as a flag of 1
            // or 0 with SendTwiceTime alongside it.
            dali_request.wait_for_answer_time = postTxDelay;
            dali_request.send_twice = (byte)(sendTwice ? 0x01 : 0x00);
            dali_request.send_twice_time = SendTwiceTime;
            dali_request.data = daliBits;
            // A failed send skips result polling and returns Fail with answer still no_reply.
            if (!DaliBuster2CommStack.Instance(deviceId).Write(DaliBuster2Device.DALI_DCX,
                                                            DaliBuster2Channel.Local,
                                                            (byte)DaliBuster2OBJ.SEND_RAW_VALUE,
                                                            dali_request.Serialize()))
            { // communication error
                res = DaliResults.Fail;
            }

            if (res == DaliResults.Success)
            {

                Stopwatch stopWatch = new Stopwatch();
                stopWatch.Start();

                int maxResultWaitTime = 2000;

                // Each pass hands a serialised empty result request to the read as its buffer and
                // repeats while the device reports it is still waiting. A failed read or 2000 ms
                // elapsed ends with Fail; the limit is checked only after each read, so one slow
                // read can run past it.
                do
                {
                    byte[] resultBuffer =
                        Serialization.Serialize<ObjIDaliResultRequest>(new ObjIDaliResultRequest());
                    if (!DaliBuster2CommStack.Instance(deviceId).Read(DaliBuster2Device.DALI_DCX,
                                                                    DaliBuster2Channel.Local,
                                                                    (byte)DaliBuster2OBJ.DALI_RESULT,
                                                                    ref resultBuffer) || stopWatch.ElapsedMilliseconds >= maxResultWaitTime)
                    {
                        // communication error or maximum wait time expired, give the dalinis a chance to answer
                        res = DaliResults.Fail;
                        break;
                    }
                    dali_result_request = Serialization.Deserialize<ObjIDaliResultRequest>(resultBuffer);
                    Thread.Sleep(1);
                }
                while (dali_result_request.result == (byte)IDaliResult.IDALI_WAIT_FOR_REPLY);

                stopWatch.Stop();
            }

            if (res == DaliResults.Success)
            {
                // Each device code maps to its own marker, so Read can tell no reply, framing
                // error and invalid bit count apart; an unknown code leaves no_reply.
                switch ((IDaliResult)dali_result_request.result)
                {
                    case IDaliResult.IDALI_SUCCESS:
                        answer = dali_result_request.answer;
                        break;
                    case IDaliResult.IDALI_NO_REPLY:
                        answer = no_reply;
                        break;
                    case IDaliResult.IDALI_FRAMING_ERROR:
                        answer = framing_error;
                        break;
                    case IDaliResult.IDALI_INVALID_NR_BITS:
                        answer = invalid_nr_bits;
                        break;
                }
            }

            // Builds the logged data as space-separated two-digit hex bytes, so { 0x05, 0xA0 }
            // gives " 0x05 0xa0".
            string data_string = "";
            for (i = 0; i < data.Length; i++)
            {
                data_string += " 0x" + data[i].ToString("x2");
            }

            Logger.Instance.Log(Severity.Debug, ToString(), string.Format("IDali.Write: 0x{0:x2}{1}, Sendtwice: {2}, result: {3}", address, data_string, sendTwice, res));

            return res;
        }

        /// <summary>
        /// Each marker gives data 0 with NoDataAvail, Collision or InvalidNrBits; any other value
        /// is a reply byte returned with Success.
        /// </summary>
        public DaliResults Read(ref byte data)
        {
            DaliResults res = DaliResults.Fail;

            switch (answer)
            {
                case no_reply:
                    data = 0;
                    res = DaliResults.NoDataAvail;
                    break;
                case framing_error:
                    data = 0;
                    res = DaliResults.Collision;
                    break;
                case invalid_nr_bits:
                    data = 0;
                    res = DaliResults.InvalidNrBits;
                    break;
                default:
                    data = (byte)answer;
                    res = DaliResults.Success;
                    break;
            }

            Logger.Instance.Log(Severity.Debug, ToString(), string.Format("IDali.Read: 0x{0:x2}, result: {1}", data, res));

            return res;
        }

        /// <summary>
        /// The greedy groups split on the last two separators, so "X::3::logs" gives device 3 and
        /// log directory "logs". The log directory is set whenever this branch runs, while device
        /// changes only when the middle part parses as an integer.
        /// </summary>
        bool EvaluateDaliBusterResourceDesc(string resourceDescription, ref int device, ref string logDirectory)
        {
            bool ok = false;

            // Try parse resourceDescription with 3 values
            int dev = -1;
            Regex r = new Regex(@"(.*)::(.*)::(.*)"); // group(1)::group(2)::group(3)
            Match m = r.Match(resourceDescription);
            if (m.Groups.Count == 4)
            {
                logDirectory = m.Groups[3].Value;
                ok = Int32.TryParse(m.Groups[2].Value, out dev);
            }
            else
            {
                // Try parse resourceDescription with 2 values
                r = new Regex(@"(.*)::(.*)"); // group(1)::group(2)
                m = r.Match(resourceDescription);
                if (m.Groups.Count == 3)
                {
                    ok = Int32.TryParse(m.Groups[2].Value, out dev);
                }
            }

            if (ok)
            {
                device = dev;
            }
            return ok;
        }

        #region IDALI_object_exchange_implementation

        /// <summary>
        /// HighTime configured for DALI pulses
        /// </summary>
        public ushort HighTime { get; set; }

        /// <summary>
        /// LowTime configured for DALI pulses
        /// </summary>
        public ushort LowTime { get; set; }

        /// <summary>
        /// Waveform delay
        /// </summary>
        public ushort postTxDelay { get; set; }

        /// <summary>
        /// Send Twice time
        /// </summary>
        public uint SendTwiceTime { get; set; }

        /// <summary>
        /// V_High value configured for DALI Waveform
        /// </summary>
        public Int16 V_High { get; set; }

        /// <summary>
        /// V_Low value configured for DALI Waveform
        /// </summary>
        public Int16 V_Low { get; set; }

        /// <summary>
        /// Rise Time configured for DALI pulses
        /// </summary>
        public Byte RiseTime { get; set; }

        /// <summary>
        /// Fall Time configured for DALI pulses
        /// </summary>
        public Byte FallTime { get; set; }

        #endregion

        public string ResourceDescription
        {
            get
            {
                return resourceDescription;
            }
        }


        /// <summary>
        /// BusId and Name throw on every access in this adaptor.
        /// </summary>
        public int BusId
        {
            get { throw new NotSupportedException(); }
        }


        public string Name
        {
            get { throw new NotSupportedException(); }
        }

        public BusTypes BusType
        {
            get { return BusTypes.Dali; }
        }


        public BusStatus BusStatus
        {
            get { return busStatus; }
        }

        /// <summary>
        /// A device id of -1 fails without touching the comm stack; any failure sets the status to
        /// UnInitialised.
        /// </summary>
        public BusResults Start()
        {
            if ((deviceId != -1) && DaliBuster2CommStack.Instance(deviceId).Start())
            {
                busStatus = BusStatus.Started;
                return BusResults.OK;
            }
            else
            {
                busStatus = BusStatus.UnInitialised;
                return BusResults.Fail;
            }
        }

        /// <summary>
        /// A failed stop also sets UnInitialised rather than Stopped.
        /// </summary>
        public BusResults Stop()
        {
            if (DaliBuster2CommStack.Instance(deviceId).Stop())
            {
                busStatus = BusStatus.Stopped;
                return BusResults.OK;
            }
            else
            {
                busStatus = BusStatus.UnInitialised;
                return BusResults.Fail;
            }
        }

        public int DeviceId
        {
            get
            {
                return deviceId;
            }
        }

        public string LogDirectory
        {
            get
            {
                return logDir;
            }
        }

        /// <summary>
        /// False here marks the raw bit-stream adaptor; the waveform adaptor returns true.
        /// </summary>
        public bool IsAwg
        {
            get
            {
                return false;
            }
        }

        public string Version
        {
            get
            {
                return DaliBuster2CommStack.Instance(deviceId).GetVersion();
            }
        }

        /// <summary>
        /// All eight settings must equal those on a fresh Dali_OFF; a new instance is built for
        /// each comparison.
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
            if (postTxDelay != new Dali_OFF().postTxDelay) return false;

            return true;
        }

        /// <summary>
        /// Returns false with diagnostic 0 when the hardware check fails; otherwise reads the
        /// device's error status byte and returns true whatever that read reports.
        /// </summary>
        public bool RunDiagnostics(out byte diagnostic)
        {
            diagnostic = 0x00;

            if (!IsZentevikDALITesterConnected()) { return false; }

            DaliBuster2CommStack.Instance(deviceId).ReadByte(
                            DaliBuster2Device.DALI_DCX_STATUS, DaliBuster2Channel.Local,
                            (byte)DaliBuster2OBJ.DALI_DCX_STATUS_ERROR, out diagnostic);

            return true;
        }

        public bool IsZentevikDALITesterConnected()
        {
            // Check HW type
            string ic_type;
            DaliBuster2CommStack.Instance(deviceId).ReadString(DaliBuster2Device.FirmwareVersion, DaliBuster2Channel.Local, (byte)DaliBuster2OBJ.HardwareType_identification, out ic_type);
            if (ic_type != "DaliBuster2")
            {
                return false;
            }

            System.Version currentVersion = new System.Version(this.Version);
            // Check versio not 0
            if (currentVersion.CompareTo(new System.Version("0.0.0.0")) == 0) return false;
            // Check version < 1.0.7
            if (currentVersion.CompareTo(new System.Version("1.0.7")) < 0) return true;

            // Check External PSU Status
            byte PSU_status;
            DaliBuster2CommStack.Instance(deviceId).ReadByte(DaliBuster2Device.FirmwareVersion, DaliBuster2Channel.Local, (byte)DaliBuster2OBJ.ExternalPower_status, out PSU_status);
            if (PSU_status != 0) return false;

            return true;
        }

    }
}
