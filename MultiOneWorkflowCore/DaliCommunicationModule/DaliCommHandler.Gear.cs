using System.Collections.Generic;
using System.Linq;

namespace DaliCommunicationModule
{
    /// <summary>
    /// IEC 62386-102 operations on the control gear of the open bus. A short address is 0-63;
    /// Broadcast addresses every gear.
    /// </summary>
    public partial class DaliCommHandler
    {
        public const byte Broadcast = 0xFF;

        private const byte Mask = 0xFF;
        private const byte ResetCommand = 0x20;
        private const byte SetShortAddress = 0x80;
        private const byte EnableWriteMemory = 0x81;
        private const byte QueryControlGearPresent = 0x91;
        private const byte QueryResetState = 0x95;
        private const byte QueryDeviceTypeCommand = 0x99;
        private const byte ReadMemoryLocation = 0xC5;
        private const byte Terminate = 0xA1;
        private const byte Dtr0 = 0xA3;
        private const byte Initialise = 0xA5;
        private const byte Randomise = 0xA7;
        private const byte Compare = 0xA9;
        private const byte Withdraw = 0xAB;
        private const byte SearchAddressH = 0xB1;
        private const byte SearchAddressM = 0xB3;
        private const byte SearchAddressL = 0xB5;
        private const byte ProgramShortAddress = 0xB7;
        private const byte QueryShortAddress = 0xBB;
        private const byte Dtr1 = 0xC3;
        private const byte WriteMemoryLocation = 0xC7;
        private const byte LockByte = 0x02;
        private const byte Unlocked = 0x55;

        /// <summary>
        /// Sends a command (opcode) to a short address or Broadcast.
        /// </summary>
        public DaliAnswer SendCommand(byte shortAddress, byte command, bool sendTwice = false)
        {
            byte address = shortAddress == Broadcast ? Broadcast : (byte)((shortAddress << 1) | 1);
            return Send((ushort)((address << 8) | command), sendTwice);
        }

        /// <summary>
        /// The short addresses at which gear answer QUERY CONTROL GEAR PRESENT.
        /// </summary>
        public List<byte> FindShortAddresses()
        {
            return Enumerable.Range(0, 64).Select(a => (byte)a)
                .Where(a => SendCommand(a, QueryControlGearPresent).Kind != DaliAnswerKind.NoAnswer).ToList();
        }

        /// <summary>
        /// Finds every gear on the bus, each once, by the random-address search: INITIALISE and
        /// RANDOMISE all gear, then take the lowest random address left (SEARCHADDR, COMPARE), read
        /// its short address and WITHDRAW it, until none answers. With assignShortAddresses a gear
        /// without a short address gets the lowest free one (PROGRAM SHORT ADDRESS).
        /// </summary>
        public List<DaliDevice> FindDevices(bool assignShortAddresses)
        {
            var used = assignShortAddresses ? FindShortAddresses() : new List<byte>();
            var devices = new List<DaliDevice>();
            SendSpecial(Initialise, 0x00, true);
            SendSpecial(Randomise, 0x00, true);
            uint? random;
            while ((random = LowestRandomAddress()) != null)
            {
                var answer = SendSpecial(QueryShortAddress, 0x00);
                var device = new DaliDevice { RandomAddress = random.Value };
                if (answer.Kind == DaliAnswerKind.Answer && answer.Value != Mask)
                {
                    device.ShortAddress = (byte)(answer.Value >> 1);
                }
                else if (assignShortAddresses && used.Count < 64)
                {
                    byte free = (byte)Enumerable.Range(0, 64).First(a => !used.Contains((byte)a));
                    SendSpecial(ProgramShortAddress, (byte)((free << 1) | 1));
                    used.Add(free);
                    device.ShortAddress = free;
                }

                devices.Add(device);
                SendSpecial(Withdraw, 0x00);
            }

            SendSpecial(Terminate, 0x00);
            return devices;
        }

        /// <summary>
        /// The answer to QUERY DEVICE TYPE, or null when none came.
        /// </summary>
        public byte? QueryDeviceType(byte shortAddress)
        {
            var answer = SendCommand(shortAddress, QueryDeviceTypeCommand);
            return answer.Kind == DaliAnswerKind.Answer ? answer.Value : (byte?)null;
        }

        /// <summary>
        /// Reads the device type and, from memory bank 0, the identity of a gear with a short address;
        /// false when bank 0 cannot be read.
        /// </summary>
        public bool ReadIdentity(DaliDevice device)
        {
            var bank0 = ReadMemory(device.ShortAddress.Value, 0, 0, 0x1B);
            if (bank0 == null)
            {
                return false;
            }

            device.ReadMemoryBank0(bank0);
            device.DeviceType = QueryDeviceType(device.ShortAddress.Value);
            return true;
        }

        /// <summary>
        /// Reads count locations of a memory bank from start on (DTR1 = bank, DTR0 = location, READ
        /// MEMORY LOCATION, which moves DTR0 on); null when a location does not answer.
        /// </summary>
        public byte[] ReadMemory(byte shortAddress, byte bank, byte start, int count)
        {
            SendSpecial(Dtr1, bank);
            SendSpecial(Dtr0, start);
            var data = new byte[count];
            for (int i = 0; i < count; i++)
            {
                var answer = SendCommand(shortAddress, ReadMemoryLocation);
                if (answer.Kind != DaliAnswerKind.Answer)
                {
                    return null;
                }

                data[i] = answer.Value;
            }

            return data;
        }

        /// <summary>
        /// Writes the bytes into a memory bank from start on (ENABLE WRITE MEMORY, then WRITE MEMORY
        /// LOCATION for each); false when a location does not answer with the byte written, as a
        /// locked or read-only one does not.
        /// </summary>
        public bool WriteMemory(byte shortAddress, byte bank, byte start, byte[] data)
        {
            SendSpecial(Dtr1, bank);
            SendSpecial(Dtr0, start);
            SendCommand(shortAddress, EnableWriteMemory, true);
            foreach (byte value in data)
            {
                var answer = SendSpecial(WriteMemoryLocation, value);
                if (answer.Kind != DaliAnswerKind.Answer || answer.Value != value)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Sets the lock byte (location 0x02) of a memory bank: unlocked (0x55) its locations from
        /// 0x03 on take writes, locked (0xFF) they do not.
        /// </summary>
        public bool SetMemoryBankLock(byte shortAddress, byte bank, bool locked)
        {
            return WriteMemory(shortAddress, bank, LockByte, new[] { locked ? Mask : Unlocked });
        }

        /// <summary>
        /// Deletes the gear's short address (DTR0 = MASK, SET SHORT ADDRESS); true when nothing
        /// answers at that address any more.
        /// </summary>
        public bool ResetShortAddress(byte shortAddress)
        {
            SendSpecial(Dtr0, Mask);
            SendCommand(shortAddress, SetShortAddress, true);
            return SendCommand(shortAddress, QueryControlGearPresent).Kind == DaliAnswerKind.NoAnswer;
        }

        /// <summary>
        /// Sends RESET, which puts the gear's variables back to their factory values (the short
        /// address and the memory banks stay); true when the gear then reports its reset state.
        /// </summary>
        public bool Reset(byte shortAddress)
        {
            SendCommand(shortAddress, ResetCommand, true);
            return SendCommand(shortAddress, QueryResetState).IsYes;
        }

        private DaliAnswer SendSpecial(byte command, byte data, bool sendTwice = false)
        {
            return Send((ushort)((command << 8) | data), sendTwice);
        }

        /// <summary>
        /// Narrows the search address down to the lowest random address of the gear still in the
        /// search and leaves it set there; null when no gear is left.
        /// </summary>
        private uint? LowestRandomAddress()
        {
            uint low = 0;
            uint high = 0xFFFFFF;
            if (!CompareAt(high))
            {
                return null;
            }

            while (low < high)
            {
                uint middle = (low + high) / 2;
                if (CompareAt(middle))
                {
                    high = middle;
                }
                else
                {
                    low = middle + 1;
                }
            }

            CompareAt(low);
            return low;
        }

        private bool CompareAt(uint searchAddress)
        {
            SendSpecial(SearchAddressH, (byte)(searchAddress >> 16));
            SendSpecial(SearchAddressM, (byte)(searchAddress >> 8));
            SendSpecial(SearchAddressL, (byte)searchAddress);
            return SendSpecial(Compare, 0x00).Kind != DaliAnswerKind.NoAnswer;
        }
    }
}
