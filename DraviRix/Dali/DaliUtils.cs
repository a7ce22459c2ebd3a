/*
 * Maps between DALI forward frames and IDaliObject command objects, and formats those objects as
 * text. The frame decoders walk every value of DaliCommands or DaliCommands103 and create the
 * matching Dali_ or Dali103_ class by reflection. They return the first object whose patterns
 * accept the given bytes, with the actual bytes written back into it. Further helpers set frame
 * fields, build ENABLE_DEVICE_TYPE_X objects for a given type number, and copy same-named
 * properties between an IDali adaptor and an IDaliObject.
 */
using System;
using System.Reflection;
using DraviRix.Generic;
using DraviRix.Utilities;


namespace DraviRix.Dali

{
    public static class DaliUtils
    {
        /// <summary>
        /// Succeeds only when AddressPattern is exactly YAAAAAA1 or YAAAAAA0. The lowest bit, which
        /// the pattern fixes, is cleared, so address byte 0x25 gives 0x24. Otherwise Address is
        /// left as passed in and false is returned.
        /// </summary>
        public static bool GetDaliAddress(IDaliObject obj, ref DaliAddress Address)
        {

            string addressPattern = obj.AddressPattern;
            if (addressPattern.Equals("YAAAAAA1") ||
                                                                         addressPattern.Equals("YAAAAAA0"))
            {
                Address = (DaliAddress)(obj.Address & 0xFE);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Each setter changes the object in place and returns the same instance, so calls can be
        /// chained.
        /// </summary>
        public static IDaliObject SetAddress(IDaliObject obj, byte Address)
        {
            obj.Address = Address;
            return obj;
        }

        public static IDaliObject SetInstance(IDaliObject obj, byte Instance)
        {
            obj.Instance = Instance;
            return obj;
        }
        public static IDaliObject SetOpcode(IDaliObject obj, byte Opcode)
        {
            obj.Opcode = Opcode;
            return obj;
        }

        /// <summary>
        /// A null argument leaves that field unchanged, so SetAddressInstanceOpcode(obj, 5, null,
        /// null) alters only the address.
        /// </summary>
        public static IDaliObject SetAddressInstanceOpcode(IDaliObject obj, byte? Address, byte? Instance, byte? Opcode)
        {
            if (Address.HasValue)
                obj.Address = Address.Value;
            if (Instance.HasValue)
                obj.Instance = Instance.Value;
            if (Opcode.HasValue)
                obj.Opcode = Opcode.Value;
            return obj;
        }

        /// <summary>
        /// The device type is taken from bits 16 to 23 of the enum value, so a value of 0x000600E0
        /// would give 6. DIRECT_ARC_POWER_CONTROL is mapped to 0 ahead of that shift.
        /// </summary>
        public static byte GetDeviceType(DaliCommands cmd)
        {
            if (cmd == DaliCommands.DIRECT_ARC_POWER_CONTROL)
                return 0;

            return (byte)((uint)cmd >> 16);
        }

        /// <summary>
        /// The address template ends in a fixed 1 and the data template starts with three fixed 1
        /// bits; both tests must pass.
        /// </summary>
        public static bool IsApplExtended(string AddressPattern, string DataPattern)
        {
            return Utils.TestPatternAgainstPattern("YAAAAAA1", AddressPattern)
                && Utils.TestPatternAgainstPattern("111XXXXX", DataPattern);
        }

        public static IDaliObject Convert(DaliCommands command)
        {
            IDaliObject result = null;


            // Finds the class by name: command X maps to type DraviRix.Dali.Dali_X, and null comes
            // back if no such class exists.
            Type t = System.Type.GetType("DraviRix.Dali.Dali_" + command.ToString());
            if (t != null)
                result = (IDaliObject)Activator.CreateInstance(t);
            return result;
        }

        /// <summary>
        /// Same lookup as the DaliCommands overload, but with the Dali103_ prefix used for 24 bit
        /// frame classes; an unknown name again gives null.
        /// </summary>
        public static IDaliObject Convert(DaliCommands103 command)
        {
            IDaliObject result = null;
            System.Type t = System.Type.GetType("DraviRix.Dali.Dali103_" + command.ToString());
            if (t != null)
                result = (IDaliObject)Activator.CreateInstance(t);
            return result;
        }

        public static IDaliObject Convert(string command)
        {
            // Enum.IsDefined with a string matches member names exactly, case included. An unknown
            // name, a differently cased one or a numeric string such as "5" therefore returns null
            // instead of reaching Enum.Parse.
            if (Enum.IsDefined(typeof(DaliCommands), command))
            {
                return Convert((DaliCommands)Enum.Parse(typeof(DaliCommands), command));
            }
            return null;
        }

        public static IDaliObject Convert103(string command)
        {
            if (Enum.IsDefined(typeof(DaliCommands103), command))
            {
                return Convert((DaliCommands103)Enum.Parse(typeof(DaliCommands103), command));
            }
            return null;
        }

        /// <summary>
        /// Expects a full type name including the namespace and searches only the executing
        /// assembly; an unknown name gives null.
        /// </summary>
        public static IDaliObject CreateDaliObjectFromName(string DaliObjectClassName)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            IDaliObject result = null;
            Type type = assembly.GetType(DaliObjectClassName);
            if (type != null)
                result = (IDaliObject)Activator.CreateInstance(type);

            return result;
        }

        /// <summary>
        /// Strips everything up to the Dali_ or Dali103_ prefix from the type name, e.g.
        /// "DraviRix.Dali.Dali_OFF" gives "OFF".
        /// </summary>
        public static string ToString(IDaliObject daliObject)
        {
            if (daliObject == null)
            {
                return "null";
            }
            string prefix;
            if (16 == daliObject.NumberBitForwardFrame)
            {
                prefix = ".Dali_";
            }
            else
            {
                prefix = ".Dali103_";
            }
            return
                daliObject.ToString().Substring(daliObject.ToString().LastIndexOf(prefix) + prefix.Length);
        }

        /// <summary>
        /// 16 bit objects report through Command and all others through Command103.
        /// </summary>
        public static string CommandToString(IDaliObject obj)
        {
            string commandString = "";
            if (16 == obj.NumberBitForwardFrame)
            {
                commandString = obj.Command.ToString();
            }
            else
            {
                commandString = obj.Command103.ToString();
            }
            return commandString;
        }


        /// <summary>
        /// Address 255, opcode 0 and SendTwice false give "AddressByte:255, OpcodeByte:0,
        /// SendTwice:False", since bool.ToString writes True or False capitalised. Other frame
        /// sizes add the instance byte before the opcode.
        /// </summary>
        public static string CommandInfoToString(IDaliObject obj)
        {
            string commandString = "";
            if (16 == obj.NumberBitForwardFrame)
            {
                commandString = ", OpcodeByte:" + obj.Opcode.ToString();
            }
            else
            {
                commandString = ", InstanceByte:" + obj.Instance.ToString();
                commandString = commandString + ", OpcodeByte:" + obj.Opcode.ToString();
            }
            return "AddressByte:" + obj.Address.ToString() + commandString + ", SendTwice:" + obj.SendTwice.ToString();
        }

        /// <summary>
        /// A one byte array is taken as the opcode; any other length is read as instance then
        /// opcode, so it needs at least two bytes. Null and false both print SendTwice:false in
        /// lower case.
        /// </summary>
        public static string CommandInfoToString(byte address, byte[] data, bool? sendTwice)
        {
            string result = "";
            string commandString = "";
            if (1 == data.Length)
            {
                commandString = ", OpcodeByte:" + data[0].ToString();
            }
            else
            {
                commandString = ", InstanceByte:" + data[0].ToString();
                commandString = commandString + ", OpcodeByte:" + data[1].ToString();
            }
            if (sendTwice.HasValue && sendTwice == true)
                result = "AddressByte:" + address.ToString() + commandString + ", SendTwice:true";
            else
                result = "AddressByte:" + address.ToString() + commandString + ", SendTwice:false";
            return result;
        }

        /// <summary>
        /// Converts a 16 bit forward frame into a DaliObject
        /// </summary>
        /// <param name="address">
        /// First byte of the frame
        /// </param>
        /// <param name="opcode">
        /// Second byte of the frame
        /// </param>
        public static IDaliObject Convert(byte address, byte opcode)
        {
            // Uses device type 0 with the check off, so the first command in enum order whose
            // patterns accept the bytes wins.
            return Convert(address, opcode, 0x00, false);
        }

        /// <summary>
        /// Converts a 24 bit forward frame into a DaliObject
        /// </summary>
        public static IDaliObject Convert(byte address, byte instance, byte opcode)
        {
            // Same approach for 24 bit frames: the device type check is off.
            return Convert(address, instance, opcode, 0x00, false);
        }

        /// <summary>
        /// Converts a 16 bit forward frame into a DaliObject
        /// </summary>
        /// <param name="address">
        /// first byte of the frame
        /// </param>
        /// <param name="data">
        /// second byte of the frame
        /// </param>
        /// <param name="deviceType">
        /// type of the device to determine the command to be used: the DALI device type number (e.g. 1 emergency, 6 LED, 8 colour control)
        /// </param>
        public static IDaliObject Convert(byte address, byte data, byte deviceType, bool CheckDevicetype)
        {
            // Addresses 0xA0 to 0xFC inclusive (160 to 252) are compared exactly with each
            // object's default Address instead of through AddressPattern. For example, 0xA1 only
            // matches a command whose Address is 0xA1.
            bool isSpecialCommandAddress = (address >= System.Convert.ToByte("10100000", 2) && address <= System.Convert.ToByte("11111100", 2));



            // Enum.GetValues yields values in ascending numeric order, so when several commands
            // accept the same bytes the lowest enum value wins. Each pass builds a fresh object
            // through Convert(command).
            foreach (DaliCommands command in Enum.GetValues(typeof(DaliCommands)))
            {
                IDaliObject obj = Convert(command);
                bool deviceTypeMatches = true;
                // With the check on, a command passes only if its GetDeviceType equals deviceType,
                // or if it is Dali_QUERY_EXTENDED_VERSION_NUMBER, which passes for any type. With
                // the check off, every command passes. Example: deviceType 6 rejects a command
                // whose value gives type 8.
                if (CheckDevicetype)
                {
                    deviceTypeMatches = true;
                    if (CheckDevicetype)
                    {
                        if (DaliUtils.GetDeviceType(command) != deviceType)
                        {
                            deviceTypeMatches = false;
                            if (CheckDevicetype)
                            {
                                if (obj is Dali_QUERY_EXTENDED_VERSION_NUMBER)
                                {
                                    deviceTypeMatches = true;
                                }
                            }
                        }
                    }
                }
                if (isSpecialCommandAddress)
                {
                    if (obj.Address == address && Utils.TestByteAgainstPattern(obj.OpcodePattern, data) && deviceTypeMatches)
                    {
                        // The frame bytes overwrite the defaults, so the object carries the
                        // received address and opcode, which matters where a pattern accepts
                        // several values.
                        obj.Address = address;
                        obj.Opcode = data;
                        return obj;
                    }
                }
                else
                {
                    if (Utils.TestByteAgainstPattern(obj.AddressPattern, address) && Utils.TestByteAgainstPattern(obj.OpcodePattern, data))
                    {
                        if (deviceTypeMatches)
                        {
                            obj.Address = address;
                            obj.Opcode = data;
                            return obj;
                        }
                    }
                }
            }
            // Reached when no command accepted the bytes under the chosen device type.
            return null;
        }

        /// <summary>
        /// Converts a 24 bit forward frame into a DaliObject
        /// </summary>
        /// <param name="address">
        /// first byte of the frame
        /// </param>
        /// <param name="data1">
        /// second byte of the frame
        /// </param>
        /// <param name="data2">
        /// third byte of the frame
        /// </param>
        /// <param name="deviceType">
        /// type of the device to determine the command to be used: the DALI device type number (e.g. 1 emergency, 6 LED, 8 colour control)
        /// </param>
        public static IDaliObject Convert(byte address, byte data1, byte data2, byte deviceType, bool CheckDevicetype)
        {
            // For 24 bit frames the exact-match range is 0xC1 to 0xDF (193 to 223).
            bool isSpecialCommandAddress = (address >= System.Convert.ToByte("11000001", 2) && address <= System.Convert.ToByte("11011111", 2));
            foreach (DaliCommands103 command in Enum.GetValues(typeof(DaliCommands103)))
            {
                IDaliObject obj = Convert(command);
                // deviceType does not enter this test. With CheckDevicetype true only a
                // Dali103_QUERY_EXTENDED_VERSION_NUMBER object can match; with it false every
                // command can.
                bool deviceTypeMatches = (!CheckDevicetype || CheckDevicetype && obj is Dali103_QUERY_EXTENDED_VERSION_NUMBER);
                if (isSpecialCommandAddress)
                {
                    if (obj.Address == address &&
                        Utils.TestByteAgainstPattern(obj.InstancePattern, data1) &&
                        Utils.TestByteAgainstPattern(obj.OpcodePattern, data2) &&
                        deviceTypeMatches)
                    {
                        obj.Address = address;
                        obj.Instance = data1;
                        obj.Opcode = data2;
                        return obj;
                    }
                }
                else
                {
                    if (Utils.TestByteAgainstPattern(obj.AddressPattern, address) &&
                        Utils.TestByteAgainstPattern(obj.InstancePattern, data1) &&
                        Utils.TestByteAgainstPattern(obj.OpcodePattern, data2))
                    {
                        if (deviceTypeMatches)
                        {
                            obj.Address = address;
                            obj.Instance = data1;
                            obj.Opcode = data2;
                            return obj;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The opcode pattern becomes the exact bit string of x, most significant bit first. For
        /// example, x = 6 gives "00000110", so the pattern accepts only that byte.
        /// </summary>
        public static IDaliObject ENABLE_DEVICE_TYPE_X(byte x)
        {
            IDaliObject result = new Dali_ENABLE_DEVICE_TYPE_X();
            result.Opcode = x;
            string pattern = "";
            for (int i = 7; i > -1; i--)
            {
                if ((result.Opcode & (1 << i)) == (1 << i))
                {
                    pattern = pattern + "1";
                }
                else
                {
                    pattern = pattern + "0";
                }
            }
            result.OpcodePattern = pattern;
            return result;
        }


        /// <summary>
        /// Copies each property declared on IDali to the IDaliObject property of the same name via
        /// reflection; names with no counterpart are skipped.
        /// </summary>
        public static void SetIDaliObjectParamsFromIDali(IDali dali, IDaliObject obj)
        {
            foreach (PropertyInfo pi in typeof(IDali).GetProperties())
            {
                PropertyInfo pio = typeof(IDaliObject).GetProperty(pi.Name);
                if (pio != null)
                {
                    pio.SetValue(obj, pi.GetValue(dali, null), null);
                }
            }
        }

        /// <summary>
        /// Copies in the opposite direction, and does nothing when either argument is null.
        /// </summary>
        public static void SetIDaliParamsFromIDaliObject(IDaliObject obj, IDali dali)
        {
            if (obj == null || dali == null)
            {
                return;
            }
            foreach (PropertyInfo pi in typeof(IDaliObject).GetProperties())
            {
                PropertyInfo pid = typeof(IDali).GetProperty(pi.Name);
                if (pid != null)
                {
                    pid.SetValue(dali, pi.GetValue(obj, null), null);
                }
            }
        }
    }
}
