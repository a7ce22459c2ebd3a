// Part of the stand-in for the DaliBuster2 test instrument (see DaliBuster2CommStack.cs): the DALI
// bus between the tester and its control gear, the tester's frame decoder, and the control gear
// that answers on the bus.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Stubs.DaliBuster2
{
    internal struct Edge
    {
        public ulong Time;
        public bool High;
    }

    /// <summary>
    /// Decoder limits in microseconds: a half bit is one TE, two halves of a level are 2TE, and a
    /// high level of Stop or longer ends the frame.
    /// </summary>
    internal class Timing
    {
        public ulong Te, MinTe, MaxTe, Min2Te, Max2Te, Stop;
    }

    /// <summary>
    /// A frame the decoder found: its bits, most significant first, and the first error in it (the
    /// codes of the driver's FrameErrors).
    /// </summary>
    internal class BusFrame
    {
        public ulong Start, End;
        public byte ErrorCode;
        public uint ErrorTime;
        public readonly List<bool> Bits = new List<bool>();

        public int Value
        {
            get { return Bits.Aggregate(0, (v, b) => v << 1 | (b ? 1 : 0)); }
        }

        /// <summary>
        /// The framescope record (ObjDaliFrame_t): timestamp, length, error time and code, number
        /// of bytes, bits in the last byte, then 8 data bytes.
        /// </summary>
        public byte[] Record()
        {
            var data = new byte[8];
            for (int i = 0; i < Bits.Count && i < 64; i++)
                if (Bits[i])
                    data[i / 8] |= (byte)(0x80 >> (i % 8));
            var stream = new MemoryStream();
            var w = new BinaryWriter(stream);
            w.Write(Start);
            w.Write((uint)(End - Start));
            w.Write(ErrorTime);
            w.Write(ErrorCode);
            w.Write((byte)((Bits.Count + 7) / 8));
            w.Write((byte)(Bits.Count % 8 == 0 ? 8 : Bits.Count % 8));
            w.Write(data);
            return stream.ToArray();
        }
    }

    internal class DaliBus
    {
        /// <summary>
        /// The time from which the bus is idle again.
        /// </summary>
        public ulong Free;

        /// <summary>
        /// Drives the levels (high or low, for so many microseconds) from the given time, or when
        /// the bus is free; the bus idles high before and after. Gives the edges.
        /// </summary>
        public List<Edge> Drive(IEnumerable<Tuple<bool, ulong>> levels, ulong at)
        {
            ulong t = Math.Max(at, Free);
            bool level = true;
            var edges = new List<Edge>();
            foreach (var run in levels.Where(r => r.Item2 > 0))
            {
                if (run.Item1 != level)
                    edges.Add(new Edge { Time = t, High = run.Item1 });
                level = run.Item1;
                t += run.Item2;
            }
            if (!level)
                edges.Add(new Edge { Time = t, High = true });
            Free = t;
            return edges;
        }

        /// <summary>
        /// A DALI frame's levels: the start bit, then each bit as two halves of te, a 1 low then
        /// high and a 0 high then low.
        /// </summary>
        public static IEnumerable<Tuple<bool, ulong>> Manchester(IEnumerable<bool> bits, ulong te)
        {
            return new[] { true }.Concat(bits).SelectMany(b => new[] { Tuple.Create(!b, te), Tuple.Create(b, te) });
        }

        /// <summary>
        /// The answers of several control gear at once: the bus is low while any of them pulls it
        /// low, so differing answers run into each other.
        /// </summary>
        public static IEnumerable<Tuple<bool, ulong>> Backward(IEnumerable<int> answers, ulong te)
        {
            var all = answers.Select(a => Manchester(Enumerable.Range(0, 8).Select(i => (a >> (7 - i) & 1) == 1), te).ToList()).ToList();
            return all[0].Select((half, i) => Tuple.Create(all.All(a => a[i].Item1), te));
        }

        /// <summary>
        /// Decodes the frames in the edges: a frame starts where the bus falls from idle and ends
        /// at a high level of Stop or longer.
        /// </summary>
        public static List<BusFrame> Decode(List<Edge> edges, Timing timing)
        {
            var frames = new List<BusFrame>();
            for (int i = 0; i < edges.Count; i++)
            {
                if (edges[i].High)
                    continue;
                var frame = new BusFrame { Start = edges[i].Time };
                var halves = new List<bool>();
                int j = i;
                for (; j < edges.Count; j++)
                {
                    ulong length = j + 1 < edges.Count ? edges[j + 1].Time - edges[j].Time : ulong.MaxValue;
                    bool high = edges[j].High;
                    if (high && length >= timing.Stop)
                        break;
                    int n = length >= timing.MinTe && length <= timing.MaxTe ? 1 : length >= timing.Min2Te && length <= timing.Max2Te ? 2 : 0;
                    if (n == 0 && frame.ErrorCode == 0)
                    {
                        frame.ErrorCode = (byte)((high ? 2 : 5) + (length < timing.MinTe ? 0 : length > timing.Max2Te ? 1 : 2));
                        frame.ErrorTime = (uint)(edges[j].Time - frame.Start);
                    }
                    halves.AddRange(Enumerable.Repeat(high, Math.Max(n, 1)));
                }
                frame.End = edges[Math.Min(j, edges.Count - 1)].Time;
                // A last 1 ends high, its second half running into the idle level.
                if (halves.Count % 2 == 1)
                    halves.Add(true);
                for (int k = 0; k < halves.Count; k += 2)
                {
                    if (halves[k] == halves[k + 1])
                    {
                        if (frame.ErrorCode == 0)
                        {
                            frame.ErrorCode = 1;
                            frame.ErrorTime = (uint)((ulong)k * timing.Te);
                        }
                        break;
                    }
                    if (k > 0)
                        frame.Bits.Add(halves[k + 1]);
                }
                frames.Add(frame);
                i = j;
            }
            return frames;
        }
    }

    /// <summary>
    /// Control gear after IEC 62386-102: direct arc power, the level commands, scenes, groups,
    /// DTR0-2, the limits and the short address; the random address and the search for it
    /// (INITIALISE, RANDOMISE, SEARCHADDR, COMPARE, WITHDRAW, PROGRAM / VERIFY / QUERY SHORT
    /// ADDRESS, TERMINATE); memory bank 0 (identity, read-only) and bank 1, writable from location
    /// 0x03 on while its lock byte (0x02) holds 0x55; and the queries of these. Configuration
    /// commands take effect when the same frame comes twice within 100 ms. Gear of device type 8
    /// (IEC 62386-209) also take colour: temporary x-y, colour temperature, primary N and RGBWAF
    /// values made active by ACTIVATE and answered by QUERY COLOUR VALUE.
    /// </summary>
    internal class ControlGear
    {
        const uint NoAddress = 0xFFFFFF;
        static readonly Random random = new Random();
        static ulong serials = 1000;
        public byte ShortAddress;
        public byte Level = 254;
        readonly byte deviceType;
        readonly byte[][] banks = { null, Enumerable.Repeat((byte)0xFF, 0x40).ToArray() };
        byte max = 254, min = 1, dtr, dtr1, dtr2;
        ushort groups;
        readonly byte[] scenes = Enumerable.Repeat((byte)255, 16).ToArray();
        int lastFrame = -1, enabledType = -1;
        ulong lastTime;
        uint randomAddress = NoAddress, searchAddress = NoAddress;
        bool initialised, withdrawn, writeEnabled;
        // Colour: x, y, Tc, primary 0-5 (16 bits each), then RGBWAF 0-5 (8 bits each); active and temporary.
        readonly int[] colour = new int[15], temporary = Enumerable.Repeat(0xFFFF, 15).ToArray();
        int colourType = 0x20;

        public ControlGear(byte shortAddress, byte deviceType = 6)
        {
            ShortAddress = shortAddress;
            this.deviceType = deviceType;
            banks[0] = DaliInterface.ControlGear.MemoryBank0(8711500000003, ++serials);
            banks[1][0] = 0x3F;
            colour[2] = 250;
        }

        /// <summary>
        /// Acts on a 16-bit forward frame seen at the given time (in microseconds); gives the
        /// answer, or -1 for none.
        /// </summary>
        public int Receive(int frame, ulong time)
        {
            int address = frame >> 8, opcode = frame & 0xFF;
            bool twice = lastFrame == frame && time - lastTime <= 100000;
            lastFrame = twice ? -1 : frame;
            lastTime = time;
            int type = enabledType;
            enabledType = -1;
            bool special = address >= 0xA1 && address <= 0xCB && (address & 1) == 1;
            if (!(address == 0xA3 || address == 0xC3 || address == 0xC5 || address == 0xC7 || address == 0xC9
                  || (!special && (address & 1) == 1 && (opcode == 0x98 || opcode == 0x9C || opcode == 0x9D))))
                writeEnabled = false;
            if (special)
                return Special(address, (byte)opcode, twice);
            if (!Addressed(address))
                return -1;
            if ((address & 1) == 0)
            {
                if (opcode != 255)
                    Level = opcode == 0 ? (byte)0 : Math.Min(Math.Max((byte)opcode, min), max);
                return -1;
            }
            if (opcode >= 0xE0)
                return type == 8 && deviceType == 8 ? Colour(opcode) : -1;
            if (opcode >= 0x20 && opcode <= 0x81 && !twice)
                return -1;
            return Command(opcode);
        }

        bool Addressed(int address)
        {
            int a = address >> 1;
            if (a == 0x7F)
                return true;
            if (a == 0x7E)
                return ShortAddress == 255;
            if ((address & 0x80) == 0)
                return a == ShortAddress;
            return (address & 0xE0) == 0x80 && (groups >> (a & 0x0F) & 1) == 1;
        }

        int Command(int opcode)
        {
            int scene = opcode & 0x0F;
            switch (opcode & 0xF0)
            {
                case 0x10:
                    if (scenes[scene] != 255)
                        Level = scenes[scene] == 0 ? (byte)0 : Math.Min(Math.Max(scenes[scene], min), max);
                    return -1;
                case 0x40: scenes[scene] = dtr; return -1;
                case 0x50: scenes[scene] = 255; return -1;
                case 0x60: groups |= (ushort)(1 << scene); return -1;
                case 0x70: groups &= (ushort)~(1 << scene); return -1;
                case 0xB0: return scenes[scene];
            }
            switch (opcode)
            {
                case 0x00: Level = 0; break;
                case 0x01: case 0x03: if (Level > 0) Level = Math.Min((byte)(Level + 1), max); break;
                case 0x02: case 0x04: if (Level > 0) Level = Math.Max((byte)(Level - 1), min); break;
                case 0x05: Level = max; break;
                case 0x06: Level = min; break;
                case 0x07: Level = Level <= min ? (byte)0 : (byte)(Level - 1); break;
                case 0x08: Level = Level == 0 ? min : Math.Min((byte)(Level + 1), max); break;
                case 0x20: Level = max = 254; min = 1; groups = 0; randomAddress = searchAddress = NoAddress; for (int i = 0; i < 16; i++) scenes[i] = 255; break;
                case 0x21: dtr = Level; break;
                case 0x2A: max = Math.Max(dtr, min); if (Level > max) Level = max; break;
                case 0x2B: min = Math.Min(Math.Max(dtr, (byte)1), max); if (Level > 0 && Level < min) Level = min; break;
                case 0x80: ShortAddress = dtr == 255 ? (byte)255 : (byte)(dtr >> 1 & 0x3F); break;
                case 0x81: writeEnabled = true; break;
                case 0x90: return (Level > 0 ? 0x04 : 0) | (ShortAddress == 255 ? 0x40 : 0);
                case 0x91: return 0xFF;
                case 0x93: return Level > 0 ? 0xFF : -1;
                case 0x96: return ShortAddress == 255 ? 0xFF : -1;
                case 0x98: return dtr;
                case 0x99: return deviceType;
                case 0x9C: return dtr1;
                case 0x9D: return dtr2;
                case 0xA0: return Level;
                case 0xA1: return max;
                case 0xA2: return min;
                case 0xC0: return groups & 0xFF;
                case 0xC1: return groups >> 8;
                case 0xC2: return (byte)(randomAddress >> 16);
                case 0xC3: return (byte)(randomAddress >> 8);
                case 0xC4: return (byte)randomAddress;
                case 0xC5:
                    int answer = dtr1 < banks.Length && dtr <= banks[dtr1][0] ? banks[dtr1][dtr] : -1;
                    dtr = (byte)Math.Min(dtr + 1, 255);
                    return answer;
            }
            return -1;
        }

        int Special(int command, byte data, bool twice)
        {
            bool selected = initialised && randomAddress == searchAddress;
            switch (command)
            {
                case 0xA1: initialised = false; break;
                case 0xA3: dtr = data; break;
                case 0xA5:
                    if (twice && (data == 0 || (data == 0xFF && ShortAddress == 255) || data == (ShortAddress << 1 | 1)))
                    {
                        initialised = true;
                        withdrawn = false;
                    }
                    break;
                case 0xA7: if (twice && initialised) randomAddress = (uint)random.Next(0x1000000); break;
                case 0xA9: return initialised && !withdrawn && randomAddress <= searchAddress ? 0xFF : -1;
                case 0xAB: withdrawn |= selected; break;
                case 0xB1: searchAddress = searchAddress & 0x00FFFF | (uint)data << 16; break;
                case 0xB3: searchAddress = searchAddress & 0xFF00FF | (uint)data << 8; break;
                case 0xB5: searchAddress = searchAddress & 0xFFFF00 | data; break;
                case 0xB7: if (selected && (data == 0xFF || (data & 0x81) == 1)) ShortAddress = data == 0xFF ? (byte)255 : (byte)(data >> 1); break;
                case 0xB9: return initialised && data == (ShortAddress << 1 | 1) ? 0xFF : -1;
                case 0xBB: return selected ? (ShortAddress == 255 ? 0xFF : ShortAddress << 1 | 1) : -1;
                case 0xC1: enabledType = data; break;
                case 0xC3: dtr1 = data; break;
                case 0xC5: dtr2 = data; break;
                case 0xC7:
                case 0xC9:
                    bool written = writeEnabled && dtr1 == 1 && dtr <= banks[1][0] && (dtr == 2 || (dtr > 2 && banks[1][2] == 0x55));
                    if (written)
                        banks[1][dtr] = data;
                    dtr = (byte)Math.Min(dtr + 1, 255);
                    return written && command == 0xC7 ? data : -1;
            }
            return -1;
        }

        /// <summary>
        /// The device type 8 commands, after ENABLE DEVICE TYPE 8.
        /// </summary>
        int Colour(int opcode)
        {
            switch (opcode)
            {
                case 0xE0: case 0xE1: temporary[opcode - 0xE0] = dtr1 << 8 | dtr; break;
                case 0xE7: temporary[2] = dtr1 << 8 | dtr; break;
                case 0xEA: if (dtr2 < 6) temporary[3 + dtr2] = dtr1 << 8 | dtr; break;
                case 0xEB: temporary[9] = dtr; temporary[10] = dtr1; temporary[11] = dtr2; break;
                case 0xEC: temporary[12] = dtr; temporary[13] = dtr1; temporary[14] = dtr2; break;
                case 0xE2:
                    for (int i = 0; i < colour.Length; i++)
                        if (temporary[i] != 0xFFFF)
                        {
                            colour[i] = temporary[i];
                            colourType = i < 2 ? 0x10 : i == 2 ? 0x20 : i < 9 ? 0x40 : 0x80;
                        }
                    for (int i = 0; i < temporary.Length; i++)
                        temporary[i] = 0xFFFF;
                    break;
                case 0xF7: return 0;
                case 0xF9: return 0x01 | 0x02 | 3 << 2 | 3 << 5;
                case 0xFA:
                    if (dtr == 240)
                        return colourType;
                    if (dtr >= 233 && dtr <= 238)
                        return colour[dtr - 224];
                    if (dtr < 224 || dtr > 232)
                        return -1;
                    int value = colour[dtr - 224];
                    dtr1 = (byte)(value >> 8);
                    dtr = (byte)value;
                    return dtr1;
                case 0xFF: return 2;
            }
            return -1;
        }
    }
}
