// Stand-in for the DaliBuster2 test instrument and the driver that reaches it (DraviRix's
// DaliBuster2CommStack, not shipped): one simulated tester per device id, keeping its object
// dictionary in memory, addressed by interface and object id as in the driver's ObjectDictionary.
// The tester drives a simulated DALI bus with two control gear (short addresses 0 and 1): a frame
// it sends (raw through IDALI, from an injector, the freestyle injector or the waveform generator)
// becomes edges, is decoded into frames, checked against the triggers and answered by the gear.
// The freestyle injector's packets are read back by their number.
// The waveform generator plays its uploaded samples when started (the DALI AWG adaptor) or
// triggered (the freestyle injector) while its DAC is switched onto the bus, and then reports the
// output done. The bitscope, framescope and log queues hold what it saw while they are enabled,
// and a record is read out once its time has come. Relays, power supply and I/O objects keep what is written; the
// ADC measures the power supply, the waveform output and the light of the gear; the calibration
// memory is read and written through its address register. Time is the microseconds since the
// tester was first used.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Stubs.DaliBuster2;

namespace DraviRix.DaliBuster2Driver
{
    public class DaliBuster2CommStack
    {
        const byte Service = 0x10, Codec = 0x11, Diag = 0x13, Power = 0x15, Triggers = 0x20, TriggerEnable = 0x21,
            BitScope = 0x30, Injectors = 0x40, Freestyle = 0x41, InjectorStart = 0x42, FrameScope = 0x50, Log = 0x60,
            IDali = 0x70, Relays = 0x71, Actions = 0x80, Awg = 0x90, AdcDac = 0xB0, Remote = 0xC0, LowCurrentAdc = 0xD0;

        /// <summary>
        /// Samples at or above this code (8 V of the generator's 25.1 V at 4095) drive the bus high.
        /// </summary>
        const ushort AwgThreshold = 1305;
        const ulong AnswerDelay = 5500;

        static readonly Dictionary<int, DaliBuster2CommStack> devices = new Dictionary<int, DaliBuster2CommStack>();

        public static DaliBuster2CommStack Instance(int deviceId)
        {
            lock (devices)
            {
                DaliBuster2CommStack device;
                if (!devices.TryGetValue(deviceId, out device))
                    devices[deviceId] = device = new DaliBuster2CommStack(deviceId);
                return device;
            }
        }

        readonly int deviceId;
        readonly Stopwatch clock = Stopwatch.StartNew();
        readonly Dictionary<int, byte[]> objects = new Dictionary<int, byte[]>();
        readonly Dictionary<byte, List<Tuple<ulong, byte[]>>> captured = new Dictionary<byte, List<Tuple<ulong, byte[]>>>
        {
            { BitScope, new List<Tuple<ulong, byte[]>>() }, { FrameScope, new List<Tuple<ulong, byte[]>>() }, { Log, new List<Tuple<ulong, byte[]>>() }
        };
        readonly DaliBus bus = new DaliBus();
        readonly List<ControlGear> gear = new List<ControlGear> { new ControlGear(0), new ControlGear(1) };
        readonly byte[] freestyle = new byte[1500];
        readonly List<ushort> samples = new List<ushort>();
        readonly List<byte[]> adcBuffer = new List<byte[]>();
        readonly byte[] eeprom = Enumerable.Repeat((byte)0xFF, 512).ToArray();
        int users, depth;
        ulong answerWait = 10000, resultReady, awgStart, awgDone, lastSample;

        DaliBuster2CommStack(int deviceId)
        {
            this.deviceId = deviceId;
            Set(Service, 0, Encoding.ASCII.GetBytes("DaliBuster2\0"));
            Set(Service, 1, 0x0A);      // firmware 1.2: major in the upper 5 bits, minor in the lower 3
            Set(Service, 6, 0x20);
            Set(Service, 7, 1);
            uint[] codec = { 10, 1, 417, 333, 500, 667, 1000, 417, 0, 1200 };
            for (byte oid = 0; oid < codec.Length; oid++)
                Set(Codec, oid, BitConverter.GetBytes(codec[oid]));
            Set(Diag, 0x0C, 1);
            Set(Diag, 0x0E, BitConverter.GetBytes(25u));
            Set(Triggers, 0, 8);
            Set(Injectors, 0, 8);
            Set(Actions, 0, 16);
            Set(Remote, 8, BitConverter.GetBytes(1000u));
        }

        ulong Now
        {
            get { return (ulong)(clock.ElapsedTicks * 1000000 / Stopwatch.Frequency); }
        }

        public bool Start()
        {
            lock (objects)
            {
                if (deviceId < 0)
                    return false;
                users++;
                return true;
            }
        }

        public bool Stop()
        {
            lock (objects)
            {
                users = Math.Max(0, users - 1);
                return true;
            }
        }

        public string GetVersion()
        {
            byte version;
            return ReadByte(Service, 0, 1, out version) ? string.Format("{0}.{1}", version >> 3, version & 7) : "0.0.0.0";
        }

        public bool GetClockTickInterval(out uint interval)
        {
            return ReadUInt32(Codec, 0, 0, out interval);
        }

        public bool GetDecoderTickInterval(out uint interval)
        {
            return ReadUInt32(Codec, 0, 1, out interval);
        }

        /// <summary>
        /// The tester shows no firmware drive here, so there is none to eject.
        /// </summary>
        public bool EjectDrive(uint driveLetter)
        {
            return users > 0;
        }

        public bool Read(byte iid, byte channel, byte oid, ref byte[] buffer)
        {
            lock (objects)
            {
                if (users == 0)
                    return false;
                buffer = iid == Freestyle && oid == 1 ? FreestylePacket(buffer[0]) : Get(iid, oid, buffer.Length);
                return true;
            }
        }

        public bool Write(byte iid, byte channel, byte oid, byte[] data)
        {
            lock (objects)
            {
                if (users == 0 || iid == Triggers && oid == 0 || iid == Injectors && oid == 0 || iid == Actions && oid == 0)
                    return false;
                Put(iid, oid, data);
                return true;
            }
        }

        public bool ReadByte(byte iid, byte channel, byte oid, out byte value)
        {
            byte[] data = new byte[1];
            bool ok = Read(iid, channel, oid, ref data);
            value = Padded(data, 1)[0];
            return ok;
        }

        public bool ReadUInt16(byte iid, byte channel, byte oid, out ushort value)
        {
            byte[] data = new byte[2];
            bool ok = Read(iid, channel, oid, ref data);
            value = BitConverter.ToUInt16(Padded(data, 2), 0);
            return ok;
        }

        public bool ReadUInt32(byte iid, byte channel, byte oid, out uint value)
        {
            byte[] data = new byte[4];
            bool ok = Read(iid, channel, oid, ref data);
            value = BitConverter.ToUInt32(Padded(data, 4), 0);
            return ok;
        }

        public bool ReadUInt64(byte iid, byte channel, byte oid, out ulong value)
        {
            byte[] data = new byte[8];
            bool ok = Read(iid, channel, oid, ref data);
            value = BitConverter.ToUInt64(Padded(data, 8), 0);
            return ok;
        }

        public bool ReadString(byte iid, byte channel, byte oid, out string value)
        {
            byte[] data = new byte[0];
            bool ok = Read(iid, channel, oid, ref data);
            value = Encoding.ASCII.GetString(data.TakeWhile(b => b != 0).ToArray());
            return ok;
        }

        public bool WriteByte(byte iid, byte channel, byte oid, byte value)
        {
            return Write(iid, channel, oid, new[] { value });
        }

        public bool WriteUInt16(byte iid, byte channel, byte oid, ushort value)
        {
            return Write(iid, channel, oid, BitConverter.GetBytes(value));
        }

        public bool WriteUInt32(byte iid, byte channel, byte oid, uint value)
        {
            return Write(iid, channel, oid, BitConverter.GetBytes(value));
        }

        static byte[] Padded(byte[] data, int length)
        {
            return data.Concat(new byte[Math.Max(0, length - data.Length)]).ToArray();
        }

        void Set(byte iid, byte oid, params byte[] data)
        {
            objects[iid << 8 | oid] = data;
        }

        byte[] Stored(byte iid, byte oid, int length)
        {
            byte[] data;
            return objects.TryGetValue(iid << 8 | oid, out data) ? Padded(data, length) : new byte[length];
        }

        bool Closed(int relay)
        {
            return Stored(Relays, (byte)relay, 1)[0] != 0;
        }

        /// <summary>
        /// What the tester answers to a read: a measured, computed or captured value where the
        /// object has one, else what was last written.
        /// </summary>
        byte[] Get(byte iid, byte oid, int length)
        {
            switch (iid << 8 | oid)
            {
                case Diag << 8 | 0x08: return new[] { (byte)(Closed(6) ? 1 : 0) };   // zero crossings on the DUT lines
                case Diag << 8 | 0x0D: return new[] { (byte)(Closed(6) ? 0 : 1) };   // DUT mains live, active low
                case Diag << 8 | 0x0F: return new[] { (byte)(Closed(0) ? 1 : 0) };   // zero crossings on the DALI lines
                case BitScope << 8 | 1:
                case FrameScope << 8 | 1:
                case Log << 8 | 1:
                    return TakeCaptured(iid);
                case IDali << 8 | 1:
                    return Now < resultReady ? new byte[2] : Stored(IDali, 1, 2);
                case AdcDac << 8 | 1:
                    return BitConverter.GetBytes((ushort)(awgDone != 0 && Now >= awgDone ? 1 : 0));
                case AdcDac << 8 | 3: return BitConverter.GetBytes(awgStart);
                case AdcDac << 8 | 8: return TakeSamples();
                case AdcDac << 8 | 10:
                case AdcDac << 8 | 11:
                case AdcDac << 8 | 12:
                case AdcDac << 8 | 13:
                case AdcDac << 8 | 14:
                    return eeprom.Skip(EepromAddress).Take(2).ToArray();
                case Remote << 8 | 11:
                    ushort sample = Sample(Stored(Remote, 6, 1)[0]);
                    return new[] { (byte)(sample >> 8), (byte)sample };
                case LowCurrentAdc << 8 | 1: return BitConverter.GetBytes(Sample(1));
            }
            return Stored(iid, oid, length);
        }

        int EepromAddress
        {
            get { return BitConverter.ToUInt16(Stored(AdcDac, 15, 2), 0) % (eeprom.Length - 1); }
        }

        /// <summary>
        /// A write: stored, and acted upon where the object is a command.
        /// </summary>
        void Put(byte iid, byte oid, byte[] data)
        {
            switch (iid << 8 | oid)
            {
                case Diag << 8 | 1:
                    if (data[0] == 2)
                        data = new[] { (byte)(Stored(Diag, 1, 1)[0] ^ 1) };
                    break;
                case Codec << 8 | 2: case Codec << 8 | 3: case Codec << 8 | 4: case Codec << 8 | 5: case Codec << 8 | 6:
                    AddLog(oid + 1, BitConverter.ToUInt32(Padded(data, 4), 0), Now);
                    break;
                case Codec << 8 | 9:
                    AddLog(15, BitConverter.ToUInt32(Padded(data, 4), 0), Now);
                    break;
                case Freestyle << 8 | 1:
                    Array.Copy(data, 2, freestyle, data[0] * 50, Math.Min(data[1], (byte)50));
                    break;
                case InjectorStart << 8 | 0:
                    PlayInjector(data[0], Now);
                    break;
                case InjectorStart << 8 | 1:
                    PlayFreestyle(Now);
                    break;
                case IDali << 8 | 0:
                    SendRaw(data);
                    return;
                case Awg << 8 | 0:
                    samples.AddRange(Enumerable.Range(0, Math.Min(data[1], (byte)20)).Select(i => BitConverter.ToUInt16(data, 2 + 2 * i)));
                    break;
                case Awg << 8 | 1:
                    if (BitConverter.ToUInt32(Padded(data, 4), 0) == 0)
                        samples.Clear();
                    break;
                case AdcDac << 8 | 0:
                    if (Stored(AdcDac, 6, 1)[0] != 0)
                        PlayAwg(0, samples.Count, Now);
                    break;
                case AdcDac << 8 | 8:
                    adcBuffer.Clear();
                    lastSample = Now;
                    break;
                case AdcDac << 8 | 10:
                case AdcDac << 8 | 11:
                case AdcDac << 8 | 12:
                case AdcDac << 8 | 13:
                case AdcDac << 8 | 14:
                    Array.Copy(data, 0, eeprom, EepromAddress, Math.Min(data.Length, 2));
                    break;
                case Remote << 8 | 1:
                    if (data[0] == 1 && Stored(AdcDac, 6, 1)[0] != 0)
                        PlayAwg(0, samples.Count, Now);
                    break;
                case Remote << 8 | 10:
                    lastSample = Now;
                    break;
            }
            Set(iid, oid, data);
        }

        Timing DecoderTiming()
        {
            Func<byte, ulong> get = oid => BitConverter.ToUInt32(Stored(Codec, oid, 4), 0);
            return new Timing { Te = get(2), MinTe = get(3), MaxTe = get(4), Min2Te = get(5), Max2Te = get(6), Stop = get(9) };
        }

        /// <summary>
        /// Puts the levels on the bus; the tester records the edges, decodes the frames, records
        /// them and checks its triggers, and the gear answer forward frames. Gives the frames.
        /// </summary>
        List<BusFrame> Transmit(IEnumerable<Tuple<bool, ulong>> levels, ulong at, bool fromGear)
        {
            var frames = new List<BusFrame>();
            if (depth > 8)
                return frames;
            depth++;
            List<Edge> edges = bus.Drive(levels, at);
            foreach (Edge edge in edges)
                Capture(BitScope, edge.Time, BitConverter.GetBytes(edge.Time).Concat(new[] { (byte)(edge.High ? 1 : 0) }).ToArray());
            frames = DaliBus.Decode(edges, DecoderTiming());
            foreach (BusFrame frame in frames)
            {
                Capture(FrameScope, frame.End, frame.Record());
                if (!fromGear)
                    Answer(frame);
                Trigger(frame);
            }
            depth--;
            return frames;
        }

        /// <summary>
        /// The IDALI result of a forward frame: the gear's answer, no reply, a framing error, or a
        /// bit count no gear takes; it is ready once the answer is over or the wait has passed.
        /// </summary>
        void Answer(BusFrame frame)
        {
            byte result = frame.ErrorCode != 0 ? (byte)3 : frame.Bits.Count != 16 && frame.Bits.Count != 24 ? (byte)4 : (byte)2;
            byte answer = 0;
            resultReady = frame.End + (result == 2 ? answerWait : 0);
            if (result == 2 && frame.Bits.Count == 16)
            {
                List<int> answers = gear.Select(g => g.Receive(frame.Value, frame.End)).Where(a => a >= 0).ToList();
                if (answers.Count > 0)
                {
                    BusFrame back = Transmit(DaliBus.Backward(answers, 417), frame.End + AnswerDelay, true).First();
                    result = back.ErrorCode == 0 && back.Bits.Count == 8 ? (byte)1 : (byte)3;
                    answer = (byte)back.Value;
                    resultReady = back.End;
                }
            }
            if (result == 2)
                AddLog(16, (uint)frame.Value, resultReady);
            Set(IDali, 1, result, answer);
        }

        /// <summary>
        /// Each armed trigger whose frame this is (its error code, or its bits under the mask)
        /// fires once: it is disarmed and its actions run.
        /// </summary>
        void Trigger(BusFrame frame)
        {
            if (Stored(TriggerEnable, 0, 1)[0] == 0)
                return;
            for (byte id = 0; id < Stored(Triggers, 0, 1)[0]; id++)
            {
                byte[] trigger = Stored(Triggers, (byte)(1 + id), 22);
                if (trigger[21] != 1 || !Matches(trigger, frame))
                    continue;
                trigger[21] = 0;
                Set(Triggers, (byte)(1 + id), trigger);
                foreach (byte action in trigger.Skip(18).Take(3).Where(a => a < Stored(Actions, 0, 1)[0]))
                    Act(action, frame.End);
            }
        }

        static bool Matches(byte[] trigger, BusFrame frame)
        {
            if (trigger[0] != 0)
                return frame.ErrorCode == trigger[0];
            if (frame.ErrorCode != 0 || frame.Bits.Count != trigger[1])
                return false;
            Func<int, int, bool> bit = (offset, i) => (trigger[offset + i / 8] >> (7 - i % 8) & 1) == 1;
            return Enumerable.Range(0, Math.Min(frame.Bits.Count, 64)).All(i => !bit(10, i) || bit(2, i) == frame.Bits[i]);
        }

        void Act(byte id, ulong at)
        {
            byte[] action = Stored(Actions, (byte)(1 + id), 9);
            uint param = BitConverter.ToUInt32(action, 1);
            at += BitConverter.ToUInt32(action, 5);
            switch (action[0])
            {
                case 1:
                    byte[] trigger = Stored(Triggers, (byte)(1 + param), 22);
                    trigger[21] = 1;
                    Set(Triggers, (byte)(1 + param), trigger);
                    break;
                case 2: PlayInjector((byte)param, at); break;
                case 3: PlayFreestyle(at); break;
                case 4: PlayAwg(0, samples.Count, at); break;
                case 5: Put(Diag, 1, new byte[] { 2 }); break;
                case 6: Put(Remote, 10, new byte[] { 1 }); break;
                case 7: case 8: case 9: case 10: case 11:
                    byte[] mark = Stored(Awg, (byte)(action[0] - 4), 8);
                    PlayAwg((int)BitConverter.ToUInt32(mark, 0), (int)BitConverter.ToUInt32(mark, 4), at);
                    break;
            }
        }

        /// <summary>
        /// A raw IDALI frame: count half bits, most significant first, each one encoder TE long.
        /// </summary>
        void SendRaw(byte[] request)
        {
            answerWait = BitConverter.ToUInt16(request, 1);
            ulong te = BitConverter.ToUInt32(Stored(Codec, 7, 4), 0);
            var levels = Enumerable.Range(0, request[0]).Select(k => Tuple.Create((request[8 + k / 8] >> (7 - k % 8) & 1) == 1, te)).ToList();
            Transmit(levels, Now, false);
            if (request[3] != 0)
                Transmit(levels, bus.Free + BitConverter.ToUInt32(request, 4), false);
        }

        void Repeat(IEnumerable<Tuple<bool, ulong>> levels, ulong at, uint repeat, uint interMilliseconds)
        {
            for (uint i = 0; i < Math.Max(1, repeat); i++)
            {
                Transmit(levels, at, false);
                at = bus.Free + interMilliseconds * 1000UL;
            }
        }

        /// <summary>
        /// A standard injector: the start bit, then numBits half-bit levels of Data (most
        /// significant first, 1 high), each timeTE clock ticks long.
        /// </summary>
        void PlayInjector(byte id, ulong at)
        {
            if (id >= Stored(Injectors, 0, 1)[0])
                return;
            byte[] injector = Stored(Injectors, (byte)(1 + id), 36);
            ulong te = BitConverter.ToUInt16(injector, 0) * (ulong)BitConverter.ToUInt32(Stored(Codec, 0, 4), 0);
            var levels = new[] { Tuple.Create(false, te), Tuple.Create(true, te) }
                .Concat(Enumerable.Range(0, Math.Min(injector[14], (byte)168)).Select(i => Tuple.Create((injector[15 + i / 8] >> (7 - i % 8) & 1) == 1, te)));
            AddLog(8, id, at);
            Repeat(levels.ToList(), at + BitConverter.ToUInt32(injector, 2), BitConverter.ToUInt32(injector, 6), BitConverter.ToUInt32(injector, 10));
            AddLog(9, id, bus.Free);
        }

        /// <summary>
        /// Packet n of the stored freestyle elements, as Save writes it: its number, how many of
        /// its 50 bytes the stored length reaches, and the bytes.
        /// </summary>
        byte[] FreestylePacket(byte n)
        {
            int count = Math.Max(0, Math.Min(50, BitConverter.ToUInt16(Stored(Freestyle, 0, 14), 0) - n * 50));
            return new[] { n, (byte)count }.Concat(freestyle.Skip(n * 50).Take(50)).Concat(new byte[50]).Take(52).ToArray();
        }

        /// <summary>
        /// The freestyle elements: bit 7 the level, the rest the clock ticks it lasts.
        /// </summary>
        void PlayFreestyle(ulong at)
        {
            byte[] parameters = Stored(Freestyle, 0, 14);
            ulong tick = BitConverter.ToUInt32(Stored(Codec, 0, 4), 0);
            var levels = freestyle.Take(BitConverter.ToUInt16(parameters, 0)).Select(e => Tuple.Create((e & 0x80) != 0, (ulong)(e & 0x7F) * tick)).ToList();
            AddLog(10, 0, at);
            Repeat(levels, at + BitConverter.ToUInt32(parameters, 10), BitConverter.ToUInt32(parameters, 6), BitConverter.ToUInt32(parameters, 2));
            AddLog(11, 0, bus.Free);
        }

        /// <summary>
        /// Plays the uploaded samples from..to, one a microsecond; the output done flag is set when
        /// they are over.
        /// </summary>
        void PlayAwg(int from, int to, ulong at)
        {
            awgStart = Math.Max(at, bus.Free);
            Transmit(samples.Skip(from).Take(to - from).Select(s => Tuple.Create(s >= AwgThreshold, 1UL)).ToList(), at, false);
            awgDone = bus.Free;
        }

        /// <summary>
        /// An ADC reading of a channel: 1 the supply current, 2 the supply voltage, 3 the waveform
        /// generator's output level, 4 the light sensor (lower for more light from the gear).
        /// </summary>
        ushort Sample(int channel)
        {
            bool supply = Stored(Power, 0, 1)[0] != 0;
            switch (channel)
            {
                case 1: return supply ? Math.Min(BitConverter.ToUInt16(Stored(Power, 2, 2), 0), (ushort)4095) : (ushort)0;
                case 2: return supply ? Math.Min(BitConverter.ToUInt16(Stored(Power, 1, 2), 0), (ushort)4095) : (ushort)0;
                case 3: return Math.Min(BitConverter.ToUInt16(Stored(Remote, 12, 2), 0), (ushort)4095);
                case 4: return (ushort)(4000 - 10 * gear.Max(g => g.Level));
            }
            return 0;
        }

        /// <summary>
        /// The bulk buffer: while the ADC is enabled the selected channel is sampled every sample
        /// time (at most 1000 samples a read); a read takes them out.
        /// </summary>
        byte[] TakeSamples()
        {
            ulong step = Math.Max(1, BitConverter.ToUInt32(Stored(Remote, 8, 4), 0));
            byte channel = Stored(Remote, 6, 1)[0];
            for (; Stored(Remote, 10, 1)[0] != 0 && lastSample + step <= Now && adcBuffer.Count < 1000; lastSample += step)
                adcBuffer.Add(BitConverter.GetBytes(lastSample + step).Concat(new[] { channel }).Concat(BitConverter.GetBytes(Sample(channel))).ToArray());
            byte[] data = adcBuffer.SelectMany(s => s).ToArray();
            adcBuffer.Clear();
            return data;
        }

        void Capture(byte queue, ulong ready, byte[] record)
        {
            if (Stored(queue, 0, 1)[0] != 0)
                captured[queue].Add(Tuple.Create(ready, record));
        }

        /// <summary>
        /// A log record (ObjLogItem_t): time, event (the driver's LogEvents) and data.
        /// </summary>
        void AddLog(int logEvent, uint data, ulong time)
        {
            Capture(Log, time, BitConverter.GetBytes((uint)time).Concat(new[] { (byte)logEvent }).Concat(BitConverter.GetBytes(data)).ToArray());
        }

        byte[] TakeCaptured(byte queue)
        {
            ulong now = Now;
            var ready = captured[queue].Where(r => r.Item1 <= now).ToList();
            captured[queue].RemoveAll(r => r.Item1 <= now);
            return ready.SelectMany(r => r.Item2).ToArray();
        }
    }
}
