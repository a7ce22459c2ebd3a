// Stands in for an NFC reader plugged into a port of this PC, with its driver, and for the NFC tag
// of the device (an NFC-programmable LED driver) lying in its field. The tag holds 256 bytes in
// 64 blocks of 4; it mirrors the device's memory banks 0-3 at 0x40 bytes each: bank 0 (blocks
// 0-15) is the identity as DALI memory bank 0 lays it out (GTIN, versions, serial number) and is
// locked, the rest is feature memory that takes writes. The readers and their tags come from the
// file named by the environment variable NFC_READER_TAG, one reader per line:
//     <port> [<GTIN>:<serial number>]
// with no tag in the field when the second field is missing. Without the variable there is one
// reader on COM5 with a tag. A tag keeps what is written for the life of the process.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DaliInterface;

namespace NfcReader
{
    public class NfcReaderDevice
    {
        public const string TagVariable = "NFC_READER_TAG";
        public const int BlockSize = 4;
        private const int LockedBlocks = 16;
        private const string DefaultReader = "COM5 8711500000010:2001";
        private static readonly Dictionary<string, byte[]> Tags = new Dictionary<string, byte[]>();
        private readonly byte[] _tag;

        private NfcReaderDevice(string port, byte[] tag)
        {
            UniqueId = "NFC-" + port.ToUpperInvariant();
            _tag = tag;
        }

        public string UniqueId { get; }

        public string HardwareVersion { get; } = "1.1";

        public string FirmwareVersion { get; } = "3.0";

        public static string[] FindPorts()
        {
            return StandInSetting.Read(TagVariable, DefaultReader).Select(f => f[0]).ToArray();
        }

        /// <summary>
        /// Opens the reader on the port (named without regard to case), or gives null when there is none.
        /// </summary>
        public static NfcReaderDevice Open(string port)
        {
            var fields = StandInSetting.Read(TagVariable, DefaultReader).FirstOrDefault(f => string.Equals(f[0], port, StringComparison.OrdinalIgnoreCase));
            if (fields == null)
            {
                return null;
            }

            var tag = fields.Length < 2 ? null : StandInSetting.Device(Tags, TagVariable, string.Join(" ", fields), () => NewTag(fields[1]));
            return new NfcReaderDevice(fields[0], tag);
        }

        private static byte[] NewTag(string identity)
        {
            var parts = identity.Split(':');
            var memory = Enumerable.Repeat((byte)0xFF, 64 * BlockSize).ToArray();
            var bank0 = ControlGear.MemoryBank0(ulong.Parse(parts[0], CultureInfo.InvariantCulture), ulong.Parse(parts[1], CultureInfo.InvariantCulture));
            Array.Copy(bank0, memory, bank0.Length);
            return memory;
        }

        /// <summary>
        /// The tag's unique id (ISO 15693: 0xE0 first, here followed by its serial number), or null
        /// when no tag is in the field.
        /// </summary>
        public byte[] GetTagUid()
        {
            return _tag == null ? null : new byte[] { 0xE0 }.Concat(_tag.Skip(0x0C).Take(7)).ToArray();
        }

        /// <summary>
        /// The block's 4 bytes, or null when there is no tag or no such block.
        /// </summary>
        public byte[] ReadBlock(int block)
        {
            if (_tag == null || block < 0 || block >= _tag.Length / BlockSize)
            {
                return null;
            }

            return _tag.Skip(block * BlockSize).Take(BlockSize).ToArray();
        }

        /// <summary>
        /// Writes the block's 4 bytes; false when there is no tag or the block is locked or missing.
        /// </summary>
        public bool WriteBlock(int block, byte[] data)
        {
            if (_tag == null || block < LockedBlocks || block >= _tag.Length / BlockSize)
            {
                return false;
            }

            Array.Copy(data, 0, _tag, block * BlockSize, BlockSize);
            return true;
        }
    }
}
