using System.Linq;
using System.Runtime.InteropServices;
namespace DraviRix.DaliBuster2Driver
{
    /// <summary>
    /// Pack = 1 with Sequential fixes the byte layout for marshalling: 8+4+4+1+1+1+8 = 27 bytes.
    /// Field order and types must not change.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct ObjDaliFrame_t
    {
        public const byte DataLength = 8;
        public ulong Timestamp;		 // timestamp of beginning of DALI frame
        public uint FrameLength;		// time between these two pulses i.e. time from start to error
        public uint ErrorTime;			// time in us when the low->high error occurred		
        public byte ErrorCode;			// which error code is applicable?
        public byte NumberOfBytes;		// number of bytes actually used (i.e. 1, 2, or 3)
        public byte NumberOfBitsInLastByte; // number of bits in the last byte (4 if half byte used)
        /// <summary>
        /// Marshalled as exactly 8 inline bytes, matching DataLength.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = DataLength)]
        public byte[] Data;			// 2 bytes for data, 1 for additional 4 bits if those are used
    }
}
