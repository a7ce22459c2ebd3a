// Stands in for one piece of DALI control gear (an LED driver, IEC 62386-102 edition 2) on the bus
// of the DALI interface stand-in. It answers the frames the workflow sends: short address, random
// address and the search for it (INITIALISE, RANDOMISE, SEARCHADDR, COMPARE, WITHDRAW, PROGRAM /
// VERIFY / QUERY SHORT ADDRESS, TERMINATE), DTR0-2, device type, actual level, RESET and its reset
// state, and memory banks: bank 0 (read-only identity: GTIN, firmware and hardware versions,
// serial number) and manufacturer banks 1 and 2, whose location 0x02 is the lock byte: locations
// 0x03 on take WRITE MEMORY LOCATION only while it holds 0x55. Configuration commands (32-129,
// INITIALISE, RANDOMISE) act only when the same frame comes twice in a row.
using System;
using System.Globalization;

namespace DaliInterface
{
    /// <summary>
    /// Keeps one gear's bus state (short and random address, search address, DTR0-2, actual level,
    /// flags and three memory banks) and answers each 16-bit forward frame through Receive. Receive
    /// splits the frame into address and data bytes and sends special commands to Special. It sets
    /// the level from direct arc power frames addressed to this gear, and sends other commands
    /// addressed to it to Command. It returns the backward frame byte, or NoAnswer when the gear
    /// does not reply.
    /// </summary>
    internal class ControlGear
    {
        private const byte Mask = 0xFF;
        private const byte Yes = 0xFF;
        private const byte Unlocked = 0x55;
        private const uint NoRandomAddress = 0xFFFFFF;
        private static readonly Random RandomGenerator = new Random();
        private readonly byte[][] _banks;
        private readonly byte _deviceType;
        private byte _shortAddress;
        private uint _randomAddress = NoRandomAddress;
        private uint _searchAddress = NoRandomAddress;
        private byte _dtr0, _dtr1, _dtr2;
        private byte _actualLevel = 254;
        private bool _initialised, _withdrawn, _writeEnabled;
        private int _lastFrame = -1;

        private ControlGear(ulong gtin, ulong serialNumber, byte deviceType, byte shortAddress)
        {
            _banks = new[] { MemoryBank0(gtin, serialNumber), ManufacturerBank(), ManufacturerBank() };
            _deviceType = deviceType;
            _shortAddress = shortAddress;
        }

        /// <summary>
        /// A gear from "GTIN:serial[:device type[:short address]]".
        /// </summary>
        internal static ControlGear Parse(string text)
        {
            var parts = text.Split(':');
            return new ControlGear(
                ulong.Parse(parts[0], CultureInfo.InvariantCulture),
                ulong.Parse(parts[1], CultureInfo.InvariantCulture),
                parts.Length > 2 ? byte.Parse(parts[2], CultureInfo.InvariantCulture) : (byte)6,
                parts.Length > 3 ? byte.Parse(parts[3], CultureInfo.InvariantCulture) : Mask);
        }

        /// <summary>
        /// Memory bank 0 as IEC 62386-102 lays it out, up to location 0x1A.
        /// </summary>
        internal static byte[] MemoryBank0(ulong gtin, ulong serialNumber)
        {
            var bank = new byte[0x1B];
            bank[0x00] = 0x1A;
            bank[0x02] = 2;
            for (int i = 0; i < 6; i++)
            {
                bank[0x08 - i] = (byte)(gtin >> (8 * i));
            }

            bank[0x09] = 1;
            for (int i = 0; i < 8; i++)
            {
                bank[0x12 - i] = (byte)(serialNumber >> (8 * i));
            }

            bank[0x13] = 1;
            bank[0x15] = 0x08;
            bank[0x16] = 0x08;
            bank[0x17] = 0xFF;
            bank[0x19] = 1;
            return bank;
        }

        private static byte[] ManufacturerBank()
        {
            var bank = new byte[0x40];
            for (int i = 2; i < bank.Length; i++)
            {
                bank[i] = 0xFF;
            }

            bank[0x00] = 0x3F;
            return bank;
        }

        /// <summary>
        /// Takes a forward frame off the bus; gives the answer (0-255), or NoAnswer when it does not answer.
        /// </summary>
        internal int Receive(ushort frame)
        {
            byte first = (byte)(frame >> 8);
            byte second = (byte)frame;
            // A frame counts as sent twice whenever it equals the previous frame, with no time
            // limit, whereas IEC 62386-102 requires the repeat within 100 ms.
            bool twice = _lastFrame == frame;
            _lastFrame = twice ? -1 : frame;

            bool special = first >= 0xA1 && first <= 0xCB && (first & 1) == 1;
            if (!(first == 0xA3 || first == 0xC3 || first == 0xC5 || first == 0xC7 || (!special && (second == 0x98 || second == 0x9C || second == 0x9D))))
            {
                _writeEnabled = false;
            }

            if (special)
            {
                return Special(first, second, twice);
            }

            if (!Addressed(first))
            {
                return DaliInterfaceDevice.NoAnswer;
            }

            if ((first & 1) == 0)
            {
                if (second != Mask)
                {
                    _actualLevel = second;
                }

                return DaliInterfaceDevice.NoAnswer;
            }

            return Command(second, twice);
        }

        private bool Addressed(byte first)
        {
            if ((first & 0x80) == 0)
            {
                return _shortAddress == (first >> 1);
            }

            return first >= 0xFE || (first >= 0xFC && _shortAddress == Mask);
        }

        private int Command(byte command, bool twice)
        {
            if (command >= 0x20 && command <= 0x81 && !twice)
            {
                return DaliInterfaceDevice.NoAnswer;
            }

            switch (command)
            {
                case 0x00:
                    _actualLevel = 0;
                    return DaliInterfaceDevice.NoAnswer;
                // RECALL MAX LEVEL and RECALL MIN LEVEL go to fixed levels 254 and 1 here, whereas
                // real gear recalls its configurable max and min level variables.
                case 0x05:
                    _actualLevel = 254;
                    return DaliInterfaceDevice.NoAnswer;
                case 0x06:
                    _actualLevel = 1;
                    return DaliInterfaceDevice.NoAnswer;
                case 0x20:
                    _actualLevel = 254;
                    _randomAddress = NoRandomAddress;
                    return DaliInterfaceDevice.NoAnswer;
                case 0x80:
                    if (_dtr0 == Mask || (_dtr0 & 0x81) == 0x01)
                    {
                        _shortAddress = _dtr0 == Mask ? Mask : (byte)(_dtr0 >> 1);
                    }

                    return DaliInterfaceDevice.NoAnswer;
                case 0x81:
                    _writeEnabled = true;
                    return DaliInterfaceDevice.NoAnswer;
                case 0x91:
                    return Yes;
                case 0x95:
                    // Real gear answers yes only when all its variables hold their reset values,
                    // but this stub checks only the actual level and the random address.
                    return _actualLevel == 254 && _randomAddress == NoRandomAddress ? Yes : DaliInterfaceDevice.NoAnswer;
                case 0x98:
                    return _dtr0;
                case 0x99:
                    return _deviceType;
                case 0x9C:
                    return _dtr1;
                case 0x9D:
                    return _dtr2;
                case 0xA0:
                    return _actualLevel;
                case 0xC2:
                    return (byte)(_randomAddress >> 16);
                case 0xC3:
                    return (byte)(_randomAddress >> 8);
                case 0xC4:
                    return (byte)_randomAddress;
                case 0xC5:
                    int answer = _dtr1 < _banks.Length && _dtr0 <= _banks[_dtr1][0] ? _banks[_dtr1][_dtr0] : DaliInterfaceDevice.NoAnswer;
                    NextLocation();
                    return answer;
                default:
                    return DaliInterfaceDevice.NoAnswer;
            }
        }

        private int Special(byte command, byte data, bool twice)
        {
            bool selected = _initialised && _randomAddress == _searchAddress;
            switch (command)
            {
                case 0xA1:
                    _initialised = false;
                    return DaliInterfaceDevice.NoAnswer;
                case 0xA3:
                    _dtr0 = data;
                    return DaliInterfaceDevice.NoAnswer;
                case 0xA5:
                    // No initialisation timer runs here, so the initialised state lasts until
                    // TERMINATE, whereas real gear also ends it after 15 minutes.
                    if (twice && (data == 0x00 || (data == Mask && _shortAddress == Mask) || data == ((_shortAddress << 1) | 1)))
                    {
                        _initialised = true;
                        _withdrawn = false;
                    }

                    return DaliInterfaceDevice.NoAnswer;
                case 0xA7:
                    if (twice && _initialised)
                    {
                        _randomAddress = (uint)RandomGenerator.Next(0x1000000);
                    }

                    return DaliInterfaceDevice.NoAnswer;
                case 0xA9:
                    return _initialised && !_withdrawn && _randomAddress <= _searchAddress ? Yes : DaliInterfaceDevice.NoAnswer;
                case 0xAB:
                    _withdrawn |= selected;
                    return DaliInterfaceDevice.NoAnswer;
                case 0xB1:
                    _searchAddress = (_searchAddress & 0x00FFFF) | ((uint)data << 16);
                    return DaliInterfaceDevice.NoAnswer;
                case 0xB3:
                    _searchAddress = (_searchAddress & 0xFF00FF) | ((uint)data << 8);
                    return DaliInterfaceDevice.NoAnswer;
                case 0xB5:
                    _searchAddress = (_searchAddress & 0xFFFF00) | data;
                    return DaliInterfaceDevice.NoAnswer;
                case 0xB7:
                    if (selected && (data == Mask || (data & 0x81) == 0x01))
                    {
                        _shortAddress = data == Mask ? Mask : (byte)(data >> 1);
                    }

                    return DaliInterfaceDevice.NoAnswer;
                case 0xB9:
                    return _initialised && data == ((_shortAddress << 1) | 1) ? Yes : DaliInterfaceDevice.NoAnswer;
                case 0xBB:
                    return selected ? (_shortAddress == Mask ? Mask : (_shortAddress << 1) | 1) : DaliInterfaceDevice.NoAnswer;
                case 0xC3:
                    _dtr1 = data;
                    return DaliInterfaceDevice.NoAnswer;
                case 0xC5:
                    _dtr2 = data;
                    return DaliInterfaceDevice.NoAnswer;
                case 0xC7:
                    int answer = DaliInterfaceDevice.NoAnswer;
                    if (_writeEnabled && _dtr1 > 0 && _dtr1 < _banks.Length && _dtr0 <= _banks[_dtr1][0]
                        && (_dtr0 == 0x02 || (_dtr0 > 0x02 && _banks[_dtr1][0x02] == Unlocked)))
                    {
                        _banks[_dtr1][_dtr0] = data;
                        answer = data;
                    }

                    NextLocation();
                    return answer;
                default:
                    return DaliInterfaceDevice.NoAnswer;
            }
        }

        private void NextLocation()
        {
            if (_dtr0 < 0xFF)
            {
                _dtr0++;
            }
        }
    }
}
