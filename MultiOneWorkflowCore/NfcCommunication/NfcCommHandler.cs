using System;
using System.Linq;
using CommLayerInterface;
using NfcReader;

namespace NfcCommunication
{
    /// <summary>
    /// The NFC readers of this PC and the tag of the device in the field of the one opened. The
    /// tag mirrors the device's memory banks 0-3, 0x40 bytes each, bank 0 holding the identity
    /// as DALI memory bank 0 does; the other banks are the feature memory.
    /// </summary>
    public class NfcCommHandler : CommHandler
    {
        public const string OperatingMode = "NORVANIXOperatingMode";
        public const string ReaderInterface = "NFC reader";
        private const int BankSize = 0x40;
        private readonly bool _operatingModeEnabled;
        private NfcReaderDevice _reader;

        public NfcCommHandler(bool operatingModeEnabled)
        {
            _operatingModeEnabled = operatingModeEnabled;
        }

        /// <summary>
        /// Opens the reader on that port, or with the interface OperatingMode the first reader
        /// found; false when there is none.
        /// </summary>
        public bool Connect(string iface, string port)
        {
            Disconnect();
            if (iface == OperatingMode && _operatingModeEnabled)
            {
                port = NfcReaderDevice.FindPorts().FirstOrDefault();
            }
            else if (iface != ReaderInterface)
            {
                port = null;
            }

            _reader = port == null ? null : NfcReaderDevice.Open(port);
            if (_reader == null)
            {
                return false;
            }

            SetConnection(iface, port);
            return true;
        }

        public bool IsConnected => _reader != null;

        public override void Disconnect()
        {
            if (_reader != null)
            {
                _reader = null;
                SetConnection(null, null);
            }
        }

        public bool IsTagPresent()
        {
            return Reader.GetTagUid() != null;
        }

        /// <summary>
        /// The identity from memory bank 0 of the tag, or null when no tag answers.
        /// </summary>
        public DeviceIdentity ReadIdentity()
        {
            var bank0 = ReadMemory(0, 0, 0x1B);
            if (bank0 == null)
            {
                return null;
            }

            var identity = new DeviceIdentity();
            identity.ReadMemoryBank0(bank0);
            return identity;
        }

        /// <summary>
        /// Reads count bytes of a memory bank from start on; null when the tag does not answer.
        /// </summary>
        public byte[] ReadMemory(byte bank, byte start, int count)
        {
            int address = bank * BankSize + start;
            var blocks = ReadBlocks(address, count);
            return blocks?.Skip(address % NfcReaderDevice.BlockSize).Take(count).ToArray();
        }

        /// <summary>
        /// Writes the bytes into a memory bank from start on, block by block, keeping the other
        /// bytes of the first and last block; false when a block cannot be written (no tag, or
        /// the locked bank 0).
        /// </summary>
        public bool WriteMemory(byte bank, byte start, byte[] data)
        {
            int address = bank * BankSize + start;
            var blocks = ReadBlocks(address, data.Length);
            if (blocks == null)
            {
                return false;
            }

            Array.Copy(data, 0, blocks, address % NfcReaderDevice.BlockSize, data.Length);
            int firstBlock = address / NfcReaderDevice.BlockSize;
            for (int i = 0; i < blocks.Length / NfcReaderDevice.BlockSize; i++)
            {
                if (!Reader.WriteBlock(firstBlock + i, blocks.Skip(i * NfcReaderDevice.BlockSize).Take(NfcReaderDevice.BlockSize).ToArray()))
                {
                    return false;
                }
            }

            return true;
        }

        public override string GetApplication() => _reader == null ? string.Empty : ReaderInterface;

        public override string GetApplicationUniqueId() => _reader?.UniqueId ?? string.Empty;

        public override string GetHardwareVersion() => _reader?.HardwareVersion ?? string.Empty;

        public override string GetVersion() => _reader?.FirmwareVersion;

        protected override ItemValue[] FindInterfaces()
        {
            var ports = NfcReaderDevice.FindPorts();
            var reader = Interface(ReaderInterface, ports);
            return _operatingModeEnabled && ports.Length > 0 ? new[] { reader, new ItemValue { Name = OperatingMode } } : new[] { reader };
        }

        private NfcReaderDevice Reader => _reader ?? throw new InvalidOperationException("The NFC reader is not open.");

        /// <summary>
        /// The whole blocks that hold count bytes from address on; null when one cannot be read.
        /// </summary>
        private byte[] ReadBlocks(int address, int count)
        {
            int first = address / NfcReaderDevice.BlockSize;
            int last = (address + count - 1) / NfcReaderDevice.BlockSize;
            var data = new byte[(last - first + 1) * NfcReaderDevice.BlockSize];
            for (int block = first; block <= last; block++)
            {
                var bytes = Reader.ReadBlock(block);
                if (bytes == null)
                {
                    return null;
                }

                bytes.CopyTo(data, (block - first) * NfcReaderDevice.BlockSize);
            }

            return data;
        }
    }
}
