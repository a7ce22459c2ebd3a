/*
 * Checks BusMonitorFilter.Check on three hand-built frames, with one theory row for each
 * combination of ticked checks, patterns and and/or joins, comparing the ids it keeps.
 */
using System.Linq;
using DraviRix.DaliBuster2Driver;
using DraviRix.UI_Elements.Forms;
using Xunit;

namespace Tests.DraviRix
{
    /// <summary>
    /// The frame-scope viewer's frame filter.
    /// </summary>
    public class FrameFilterTests
    {
        private static DaliFrame Frame(long id, byte error, params byte[] bytes)
        {
            // Data is padded or cut to eight bytes. For example, the single byte 0xFE becomes FE
            // followed by seven zeros, with NumberOfBytes 1.
            return new DaliFrame { Id = id, ErrorCode = error, NumberOfBytes = (byte)bytes.Length, NumberOfBitsInLastByte = 8, Data = bytes.Concat(new byte[8]).Take(8).ToArray() };
        }

        /// <summary>
        /// In row three, OFF and-joined with an error pattern keeps only frame 2. In the last row,
        /// the error check and the 0xfe pattern are and-joined, and no frame has both.
        /// </summary>
        [Theory]
        [InlineData(false, null, false, null, false, false, null, "1,2,3")]
        [InlineData(true, "^OFF$", false, null, false, false, null, "1,2")]
        [InlineData(true, "^OFF$", true, "SHORT_HIGHTIME", true, false, null, "2")]
        [InlineData(true, "^OFF$", true, null, false, false, null, "1,2")]
        [InlineData(false, null, true, null, false, true, "0xfe", "2,3")]
        [InlineData(false, null, true, null, true, true, "0xfe", "")]
        public void FramesAreKeptByTheTickedChecksJoinedByOrOrAnd(bool checkDali, string dali, bool checkError, string error,
                                                                   bool daliAndError, bool checkValid, string valid, string kept)
        {
            // An OFF command, the same bytes with a timing error, and a one-byte answer.
            DaliFrame[] frames = { Frame(1, 0, 0xFF, 0x00), Frame(2, 2, 0xFF, 0x00), Frame(3, 0, 0xFE) };
            var filter = new BusMonitorFilter
            {
                CheckDali = checkDali, Dali = dali, CheckErrorFrames = checkError, Error = error, DaliAndError = daliAndError,
                CheckValidFrames = checkValid, Valid = valid, ErrorAndValid = daliAndError
            };

            Assert.Equal(kept, string.Join(",", filter.Check(frames).Select(f => f.Id)));
        }
    }
}
