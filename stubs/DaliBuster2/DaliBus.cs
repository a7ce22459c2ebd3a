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
    /// DTR0, the limits and the short address (configuration commands take effect when sent
    /// twice within 100 ms), and the queries of these.
    /// </summary>
    internal class ControlGear
    {
        public byte ShortAddress;
        public byte Level = 254;
        byte max = 254, min = 1, dtr;
        ushort groups;
        readonly byte[] scenes = Enumerable.Repeat((byte)255, 16).ToArray();
        int lastConfig = -1;
        ulong lastConfigTime;

        public ControlGear(byte shortAddress)
        {
            ShortAddress = shortAddress;
        }

        /// <summary>
        /// Acts on a 16-bit forward frame seen at the given time; gives the answer, or -1 for none.
        /// </summary>
        public int Receive(int frame, ulong time)
        {
            int address = frame >> 8, opcode = frame & 0xFF;
            if (address == 0xA3)
                dtr = (byte)opcode;
            if (!Addressed(address))
                return -1;
            if ((address & 1) == 0)
            {
                if (opcode != 255)
                    Level = opcode == 0 ? (byte)0 : Math.Min(Math.Max((byte)opcode, min), max);
                return -1;
            }
            if (opcode >= 0x20 && opcode <= 0x80)
            {
                bool twice = lastConfig == frame && time - lastConfigTime <= 100000;
                lastConfig = twice ? -1 : frame;
                lastConfigTime = time;
                if (!twice)
                    return -1;
            }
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
                case 0x20: Level = max = 254; min = 1; groups = 0; for (int i = 0; i < 16; i++) scenes[i] = 255; break;
                case 0x21: dtr = Level; break;
                case 0x2A: max = Math.Max(dtr, min); if (Level > max) Level = max; break;
                case 0x2B: min = Math.Min(Math.Max(dtr, (byte)1), max); if (Level > 0 && Level < min) Level = min; break;
                case 0x80: ShortAddress = dtr == 255 ? (byte)255 : (byte)(dtr >> 1 & 0x3F); break;
                case 0x90: return (Level > 0 ? 0x04 : 0) | (ShortAddress == 255 ? 0x40 : 0);
                case 0x91: return 0xFF;
                case 0x93: return Level > 0 ? 0xFF : -1;
                case 0x98: return dtr;
                case 0xA0: return Level;
                case 0xA1: return max;
                case 0xA2: return min;
                case 0xC0: return groups & 0xFF;
                case 0xC1: return groups >> 8;
            }
            return -1;
        }
    }
}
