/*
 * Checks the wire layout of ObjDaliFrame_t through Serialization, and feeds edge timings to
 * DaliDecoderHandler's decoder to check the frames and errors it reports. FrameEdges turns bytes
 * into the edges of an ideal frame. Decode starts a decoder and passes each edge in order. It
 * stops the decoder in finally, so a failing edge does not leave it running, and returns what its
 * two callbacks collected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DraviRix.DaliBuster2Driver;
using DraviRix.DaliDecoderWrapper;
using DraviRix.Generic;
using Xunit;

namespace Tests.DraviRix
{
    /// <summary>
    /// The tester's wire structs and the offline decoder of captured edges.
    /// </summary>
    public class DaliBuster2Tests
    {
        [Fact]
        public void AFrameStructSerializesToItsWireLayoutAndBack()
        {
            // FrameLength 14178 is passed through as is; the round trip only needs each field to
            // come back equal.
            var frame = new ObjDaliFrame_t
            {
                Timestamp = 0x0102030405060708, FrameLength = 14178, ErrorTime = 7, ErrorCode = 2,
                NumberOfBytes = 2, NumberOfBitsInLastByte = 8, Data = new byte[] { 0xFF, 0x00, 0, 0, 0, 0, 0, 0x55 }
            };

            byte[] wire = Serialization.Serialize(frame);
            ObjDaliFrame_t back = Serialization.Deserialize<ObjDaliFrame_t>(wire);

            // 27 bytes: 8 of timestamp, 11 for the five small fields, then the 8 data bytes from
            // offset 19.
            Assert.Equal(27, wire.Length);
            // The timestamp goes out least significant byte first.
            Assert.Equal(new byte[] { 8, 7, 6, 5, 4, 3, 2, 1 }, wire.Take(8));
            // Data starts at offset 19, so its first byte, FF, lands there.
            Assert.Equal(0xFF, wire[19]);
            Assert.Equal(new object[] { frame.Timestamp, frame.FrameLength, frame.ErrorTime, frame.ErrorCode, frame.NumberOfBytes, frame.NumberOfBitsInLastByte },
                         new object[] { back.Timestamp, back.FrameLength, back.ErrorTime, back.ErrorCode, back.NumberOfBytes, back.NumberOfBitsInLastByte });
            Assert.Equal(frame.Data, back.Data);
        }

        /// <summary>
        /// The edges of a DALI frame at 417 us a half bit: the start bit, then the bytes, a 1
        /// low-high and a 0 high-low; the bus idles high.
        /// </summary>
        private static List<(ulong, bool)> FrameEdges(ulong start, params byte[] bytes)
        {
            // The start bit is a 1: low, then high.
            var halves = new List<bool> { false, true };
            foreach (byte b in bytes)
                for (int bit = 7; bit >= 0; bit--)
                    halves.AddRange(((b >> bit) & 1) == 1 ? new[] { false, true } : new[] { true, false });
            // One closing high half returns the bus to idle.
            halves.Add(true);

            var edges = new List<(ulong, bool)>();
            // Starting from idle high, only level changes become edges; for 0xFF every half
            // changes, while equal halves side by side give one edge.
            bool level = true;
            for (int i = 0; i < halves.Count; i++)
            {
                if (halves[i] != level)
                    edges.Add((start + (ulong)i * 417, halves[i]));
                level = halves[i];
            }
            return edges;
        }

        private static (List<string> frames, List<string> errors) Decode(IEnumerable<(ulong time, bool rising)> edges)
        {
            var frames = new List<string>();
            var errors = new List<string>();
            uint id = 0;
            // The frame callback appends each byte's bit count to the frame text; the error
            // callback adds the time the decoder gives.
            Assert.True(DaliDecoderHandler.Instance.StartNewDecoder(ref id, 10,
                frame => frames.Add(frame.ToString() + " " + string.Join(",", frame.data.Select(b => b.numberOfBits))),
                (error, time) => errors.Add(error + " at " + time)));
            try
            {
                foreach (var edge in edges)
                    DaliDecoderHandler.Instance.Edge(id, edge.rising, edge.time);
            }
            finally
            {
                DaliDecoderHandler.Instance.StopDecoder(id);
            }
            return (frames, errors);
        }

        [Fact]
        public void TheOfflineDecoderDecodesTheEdgesOfAFrame()
        {
            // Start bit plus 16 data bits make 34 halves, then the idle half, with edges from
            // 1000.
            var edges = FrameEdges(1000, 0xFF, 0x00);
            // A lone falling edge long after the frame produces neither an error nor a second
            // frame.
            edges.Add((50000, false));

            var (frames, errors) = Decode(edges);

            // The frame ends 2400 us after its last edge (1000 + 34 half bits of 417 us).
            Assert.Empty(errors);
            // 8,8 are the bit counts of the two bytes.
            Assert.Equal(new[] { "Start: 1000, 0xFF(255), 0x00(0), Stop: 17578 8,8" }, frames);
        }

        [Fact]
        public void TheOfflineDecoderReportsATooShortPulseAndEndsTheErrorFrame()
        {
            // Low at 1000, back high 100 us later, far shorter than a 417 us half bit.
            var edges = new List<(ulong, bool)> { (1000, false), (1100, true), (20000, false) };

            var (frames, errors) = Decode(edges);

            // The error is timed at the rising edge that ends the short low.
            Assert.Equal(new[] { "Short low time error at 1100" }, errors);
            // The error frame has no bytes, so its bit-count list is empty; it stops 2400 us after
            // the last edge at 1100, at 3500.
            Assert.Equal(new[] { "Start: 1000, Stop: 3500 " }, frames);
        }
    }
}
