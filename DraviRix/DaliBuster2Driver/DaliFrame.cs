using System;

namespace DraviRix.DaliBuster2Driver
{
    /// <summary>
    /// A captured DALI frame as the viewers show it: the fields of the wire struct ObjDaliFrame_t,
    /// plus the capture Id and the time it was taken.
    /// </summary>
    public class DaliFrame
    {
        public long Id { get; set; }
        public DateTime Time { get; set; }
        public ulong Timestamp { get; set; }
        public uint FrameLength { get; set; }
        public uint ErrorTime { get; set; }
        public byte ErrorCode { get; set; }
        public byte NumberOfBytes { get; set; }
        public byte NumberOfBitsInLastByte { get; set; }
        public byte[] Data { get; set; }

        public byte Data0 { get { return Data[0]; } }
        public byte Data1 { get { return Data[1]; } }
        public byte Data2 { get { return Data[2]; } }

        /// <summary>
        /// Id, time, timestamp and the bytes in use, then the error name of a faulty frame, e.g.
        /// "12, ..., 100000, 0xff 0x00".
        /// </summary>
        public override string ToString()
        {
            string s = string.Format("{0}, {1}, {2},", Id, Time, Timestamp);
            for (int i = 0; i < NumberOfBytes && i < Data.Length; i++)
            {
                s += string.Format(" 0x{0:x2}", Data[i]);
            }
            if (ErrorCode != 0)
            {
                s += ", " + (FrameErrors)ErrorCode;
            }
            return s;
        }
    }
}
