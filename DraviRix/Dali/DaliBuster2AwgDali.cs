/*
 * Produces DALI frames as an analogue waveform on a device reached through
 * DaliBuster2CommStack.Instance(deviceId). Write builds normalised waveform points, scales them
 * into 12-bit DAC codes, uploads them in chunks of 20 samples, starts the pattern and polls until
 * the generator is idle, then polls the DALI result object until the device stops waiting. The
 * decoded outcome is kept in answer, which Read maps to a result. The constructor parses the
 * resource description into a device id and log directory and copies default settings from
 * Dali_OFF.
 */
using DraviRix.DaliBuster2Driver;
using DraviRix.Generic;
using DraviRix.Utilities;
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace DraviRix.Dali
{
    public class DaliBuster2AwgDali : IDaliBuster2Dali
    {
        private const int framing_error = -2;
        /// <summary>
        /// The last reply is kept as a byte value, or as one of the negative markers framing_error
        /// and no_reply, so it can never clash with a real answer of 0 to 255.
        /// </summary>
        private int answer;
        private const int no_reply = -1;
        private string resourceDescription;

        /// <summary>
        /// Stays -1 when the resource description cannot be parsed; Start then fails without
        /// contacting a device.
        /// </summary>
        protected int deviceId = -1;
        string logDir = "";

        /// <summary>
        /// Result codes read from the DALI result object; 0 means the device is still waiting for a
        /// reply.
        /// </summary>
        private enum IDaliResult
        {
            IDALI_WAIT_FOR_REPLY = 0,
            IDALI_SUCCESS = 1,
            IDALI_NO_REPLY = 2,
            IDALI_FRAMING_ERROR = 3,
            IDALI_INVALID_NR_BITS = 4,
        }

        public DaliBuster2AwgDali(string resourceDescription, int busId)
        {
            // Windows Forms clipboard calls require an STA thread, so the clipboard is only
            // touched when the current thread is one.
            if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
            {
                Clipboard.GetDataObject();
            }
            Logger.Instance.Log(Severity.Trace, ToString(), "Creating a " + GetType().ToString() + " DALI adaptor");
            this.resourceDescription = resourceDescription;
            // A bad description is only logged; the object is still built, with deviceId left at
            // -1.
            if (!EvaluateDaliBusterResourceDesc(resourceDescription, ref deviceId, ref logDir))
            {
                Logger.Instance.Log(Severity.Trace, ToString(), "Could not evaluate " + resourceDescription);
            }

            // HighTime and LowTime are not copied and stay 0 until a caller assigns them.
            SendTwiceTime = new Dali_OFF().SendTwiceTime;
            postTxDelay = new Dali_OFF().postTxDelay;
            RiseTime = new Dali_OFF().RiseTime;
            FallTime = new Dali_OFF().FallTime;
            V_High = new Dali_OFF().V_High;
            V_Low = new Dali_OFF().V_Low;
        }

        /// <summary>
        /// The greedy groups split on the last two separators, so "X::3::logs" gives device 3 and
        /// log directory "logs". The log directory is set whenever the three-part branch runs, but
        /// device changes only when the middle part parses as an integer.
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

        /// <summary>
        /// Returns Fail at once when the hardware check fails, after three waveform restarts, or
        /// when result polling fails or times out; otherwise Success, with the reply stored in
        /// answer. Every path past the upload writes CloseLoopStatus 0 before returning.
        /// </summary>
        public DaliResults Write(byte address, byte[] data, bool sendTwice)
        {
            DaliResults res = DaliResults.Success;
            ObjIDaliResultRequest dali_result_request = new ObjIDaliResultRequest();

            // Here CheckProperties checks hardware identification, firmware version and power
            // status, not the waveform settings.
            if (!CheckProperties())
            {
                Logger.Instance.Log(Severity.Fatal, ToString(), "DaliAdaptor does not support AWG .. Check hardware used!");
                return DaliResults.Fail;
            }

            // A disabled trigger object is written before the waveform is built and loaded.
            ObjTriggerEnable_t trigger = new ObjTriggerEnable_t(false);
            DaliBuster2CommStack.Instance(deviceId).Write(DaliBuster2Device.Dali, DaliBuster2Channel.Local, (byte)DaliBuster2OBJ.AWG_TRIGGER_ENABLE, trigger.Serialize());


            double[] outputPoints = DaliBuster2Utils.MakeDaliWaveform(address, data, RiseTime, FallTime, HighTime, LowTime, sendTwice, SendTwiceTime);

            ushort[] buffer = new ushort[outputPoints.Length];

            // DAC code for V_High (in mV): the DAC gives its full scale code 4095 at 25.1 V.
            short highLevelCode = 0;
            double fullScaleVolts = 25.1;
            // Example: V_High 16000 mV gives 4095 * 16000 / 25100 = 2610.36, truncated to 2610.
            highLevelCode = (short)(4095 * V_High / (fullScaleVolts * 1000));


            for (long j = 0; j < outputPoints.Length; j++)
            {
                // Each normalised point is scaled by the voltage swing relative to V_High. With
                // V_Low at 0 this reduces to point*highLevelCode.
                buffer[j] = (ushort)((outputPoints[j] * (V_High - V_Low)) * highLevelCode / (V_High));

                // With V_High 16000 and V_Low 2000 a point of 1.0 gives 14000 * 2610 / 16000 =
                // 2283, plus the offset 4095 * 2000 / 25100 = 326, so 2609.
                if (V_Low != 0)
                {
                    ushort lowLevelOffset = 0;
                    lowLevelOffset = (ushort)(4095 * V_Low / (fullScaleVolts * 1000));
                    buffer[j] += lowLevelOffset;
                }

            }

            // Pattern and cycle counts are both written as 0 before any samples are sent.
            UInt32 awgPatterns = 0;
            UInt32 awgCycles = 0;

            AWG_t awg = new AWG_t();
            awg.Serialize();
            awg.number_of_samples = 20;
            DaliBuster2CommStack.Instance(deviceId).WriteUInt32(DaliBuster2Device.DAC_SAMPLES, DaliBuster2Channel.Local, (byte)DaliBuster2OBJ.AWG_PATTERNS, awgPatterns);
            DaliBuster2CommStack.Instance(deviceId).WriteUInt32(DaliBuster2Device.DAC_SAMPLES, DaliBuster2Channel.Local, (byte)DaliBuster2OBJ.AWG_CYCLES, awgCycles);
            // One 20-slot array is reused for every chunk.
            awg.samples = (ushort[])Array.CreateInstance(typeof(UInt16), 20);
            UInt32 remaining = (UInt32)outputPoints.Length;

            // Starting the counter at the buffer length makes index_array_cnt - buffer.Length
            // begin at 0 and walk the buffer in order. Example: 45 points send two full chunks
            // (indexes 0 to 39), then a chunk of 5 (40 to 44).
            UInt32 index_array_cnt = (uint)outputPoints.Length;
            for (; remaining / 20 > 0; remaining -= 20)
            {
                awg.sample_number = 1;
                awg.number_of_samples = 20;
                for (int x = 0; x < 20; x++)
                {
                    awg.samples[x] = buffer[index_array_cnt - buffer.Length];
                    ++index_array_cnt;
                }
                DaliBuster2CommStack.Instance(deviceId).Write(DaliBuster2Device.DAC_SAMPLES, DaliBuster2Channel.Local, (byte)DaliBuster2OBJ.AWG_SAMPLES, awg.Serialize());
            }

            UInt32 restpoints = 0;
            // Only the leftover points go out here, with number_of_samples set to their count.
            if ((restpoints = remaining % 20) > 0)
            {
                awg.sample_number = 1;
                awg.number_of_samples = (byte)restpoints;
                for (int x = 0; x < restpoints; ++x)
                {
                    awg.samples[x] = buffer[index_array_cnt - buffer.Length];
                    ++index_array_cnt;
                }
                DaliBuster2CommStack.Instance(deviceId).Write(DaliBuster2Device.DAC_SAMPLES, DaliBuster2Channel.Local, (byte)DaliBuster2OBJ.AWG_SAMPLES, awg.Serialize());
            }

            // The order is: set CloseLoopStatus 1, start pattern 1, set CloseLoopStatus back to 0,
            // then wait 50 ms before polling the generator.
            ushort closeLoopStatus = 1;
            DaliBuster2CommStack.Instance(deviceId).WriteUInt16(DaliBuster2Device.DAC_Config, DaliBuster2Channel.Local, (byte)DaliBuster2OBJ.CloseLoopStatus, closeLoopStatus);
            UInt32 pattern = 1;
            DaliBuster2CommStack.Instance(deviceId).WriteUInt32(DaliBuster2Device.Dali, DaliBuster2Channel.Local, (byte)DaliBuster2OBJ.AWG_START, pattern);
            UInt32 patternFinished = 0;
            UInt32 chunkFinished = 0;
            DaliBuster2CommStack.Instance(deviceId).ReadUInt32(DaliBuster2Device.DAC_Config, DaliBuster2Channel.Local, (byte)DaliBuster2OBJ.AWG_START, out patternFinished);
            DaliBuster2CommStack.Instance(deviceId).ReadUInt32(DaliBuster2Device.DAC_Config, DaliBuster2Channel.Local, (byte)DaliBuster2OBJ.AWG_REPEAT, out chunkFinished);
            ushort openLoopStatus = 0;
            DaliBuster2CommStack.Instance(deviceId).WriteUInt16(DaliBuster2Device.DAC_Config, DaliBuster2Channel.Local, (byte)DaliBuster2OBJ.CloseLoopStatus, openLoopStatus);
            Thread.Sleep(50);

            ushort patternFinishedOutLoop = 5;

            byte restartCount = 0;
            Stopwatch checkDALITimer = new Stopwatch();
            checkDALITimer.Start();
            // Polls the generator status every 20 ms while the read succeeds and leaves on
            // IdleWaitingForOutput. If a read fails the loop ends and result polling still runs
            // with res at Success.
            while (DaliBuster2CommStack.Instance(deviceId).ReadUInt16(DaliBuster2Device.DAC_Config, DaliBuster2Channel.Local, (byte)DaliBuster2OBJ.AWG_START, out patternFinishedOutLoop))
            {
                if (patternFinishedOutLoop == (ushort)AWGStatus.IdleWaitingForOutput)
                {
                    patternFinishedOutLoop = (ushort)AWGStatus.Idle;
                    ulong dacTimestamp = 0;
                    DaliBuster2CommStack.Instance(deviceId).ReadUInt64(DaliBuster2Device.DAC_Config, DaliBuster2Channel.Local, (byte)DaliBuster2OBJ.AWG_CONTROL, out dacTimestamp);
                    break;
                }
                Thread.Sleep(20);
                // The stopwatch keeps running, so once 30 s have passed every later pass takes
                // this branch: three restarts follow about a second apart, and the fourth pass
                // gives up.
                if (checkDALITimer.ElapsedMilliseconds >= 30000)
                {
                    if (restartCount < 3)
                    {
                        UInt32 patternFinishedI2CCheck = 0;
                        UInt32 chunkFinishedI2CCheck = 0;
                        DaliBuster2CommStack.Instance(deviceId).ReadUInt32(DaliBuster2Device.DAC_Config, DaliBuster2Channel.Local, (byte)DaliBuster2OBJ.AWG_START, out patternFinishedI2CCheck);
                        DaliBuster2CommStack.Instance(deviceId).ReadUInt32(DaliBuster2Device.DAC_Config, DaliBuster2Channel.Local, (byte)DaliBuster2OBJ.AWG_REPEAT, out chunkFinishedI2CCheck);
                        // Each restart writes the full-scale code 4095 to the blank value, waits a
                        // second, starts pattern 1 again and sets CloseLoopStatus to 0.
                        DaliBuster2CommStack.Instance(deviceId).WriteUInt16(DaliBuster2Device.Dali, DaliBuster2Channel.Local, (byte)DaliBuster2OBJ.DALI_BLANK_VALUE, 4095);
                        System.Threading.Thread.Sleep(1000);
                        DaliBuster2CommStack.Instance(deviceId).WriteUInt32(DaliBuster2Device.Dali, DaliBuster2Channel.Local, (byte)DaliBuster2OBJ.AWG_START, 1);
                        DaliBuster2CommStack.Instance(deviceId).WriteUInt16(DaliBuster2Device.DAC_Config, DaliBuster2Channel.Local, (byte)DaliBuster2OBJ.CloseLoopStatus, openLoopStatus);
                        System.Threading.Thread.Sleep(50);

                        ++restartCount;
                    }
                    else
                    {
                        // Giving up leaves answer untouched, so a following Read reports the
                        // previous Write's outcome.
                        closeLoopStatus = 0;
                        DaliBuster2CommStack.Instance(deviceId).WriteUInt16(DaliBuster2Device.DAC_Config, DaliBuster2Channel.Local, (byte)DaliBuster2OBJ.CloseLoopStatus, closeLoopStatus);
                        return DaliResults.Fail;
                    }
                }
            }

            // Each pass hands a serialised empty result request to the read as its buffer and
            // decodes what comes back, repeating while the device reports it is still waiting. A
            // failed read or 2000 ms elapsed ends with Fail; the limit is checked only after each
            // read.
            if (res == DaliResults.Success)
            {

                Stopwatch stopWatch = new Stopwatch();
                stopWatch.Start();

                int maxResultWaitTime = 2000;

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
                // An invalid bit count reaches Read as no reply here; an unknown code leaves
                // answer as it was.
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
                        answer = no_reply;
                        break;
                }
            }
            // Reached on both the success and the polling-failure paths, so the loop status ends
            // at 0 either way.
            closeLoopStatus = 0;
            DaliBuster2CommStack.Instance(deviceId).WriteUInt16(DaliBuster2Device.DAC_Config, DaliBuster2Channel.Local, (byte)DaliBuster2OBJ.CloseLoopStatus, closeLoopStatus);
            return res;
        }

        /// <summary>
        /// Maps the answer set by Write: no_reply gives NoDataAvail and framing_error gives
        /// Collision, both with data 0, and any other value gives Success with that byte. answer
        /// starts at 0, so a Read before any Write returns Success with 0, and a Write that fails
        /// before decoding leaves the previous value.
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
                default:
                    data = (byte)answer;
                    res = DaliResults.Success;
                    break;
            }
            return res;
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
        /// BusId, Name, BusType and BusStatus throw on every access in this adaptor.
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
            get { throw new NotSupportedException(); }
        }

        public BusStatus BusStatus
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Needs a parsed device id; with -1 it fails without starting the comm stack.
        /// </summary>
        public BusResults Start()
        {
            if ((deviceId != -1) && DaliBuster2CommStack.Instance(deviceId).Start())
            {
                return BusResults.OK;
            }
            else
            {
                return BusResults.Fail;
            }
        }

        public BusResults Stop()
        {
            if (DaliBuster2CommStack.Instance(deviceId).Stop())
            {
                return BusResults.OK;
            }
            else
            {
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
        /// True here marks the waveform-generating adaptor.
        /// </summary>
        public bool IsAwg
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Queried from the device on each access; CheckProperties parses it as a System.Version.
        /// </summary>
        public string Version
        {
            get
            {
                return DaliBuster2CommStack.Instance(deviceId).GetVersion();
            }
        }

        public bool CheckProperties()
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
