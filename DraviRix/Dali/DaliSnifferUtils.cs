using System;
using System.Text;

namespace DraviRix.Dali
{
    /// <summary>
    /// Converts captured DALI objects to a comma-separated log line and back.
    /// </summary>
    public class DaliSnifferUtils
    {
        /// <summary>
        /// Output looks like "address,opcode,readResult,value,command // name(address) = value"; a
        /// 24 bit frame adds the instance before the opcode.
        /// </summary>
        public static string ToString(IDaliObject obj)
        {
            string addressIdentifier = "";

            DaliAddress devAddress = DaliAddress.BROADCAST;
            if (DaliUtils.GetDaliAddress(obj, ref devAddress))
            {
                addressIdentifier = "(" + devAddress.ToString() + ")";
            }

            string response = "";
            if (obj.Query)
            {
                if (obj.ReadResult == DaliResults.Success)
                {
                    response = " = " + obj.Value;
                }
                else
                {
                    response = " = NO_REPLY";
                }
            }

            string commandInfo = "";
            if (16 == obj.NumberBitForwardFrame)
            {
                commandInfo = obj.Opcode.ToString("d");
            }
            else
            {
                commandInfo = obj.Instance.ToString("d");
                commandInfo = commandInfo + "," + obj.Opcode.ToString("d");
            }

            return string.Format("{0:d},{1},{2:d},{3:d},{4:d} // {5}"
                , obj.Address
                , commandInfo
                , (int)obj.ReadResult
                , obj.Value
                , 16 == obj.NumberBitForwardFrame ? (object)obj.Command : obj.Command103
                  , (DaliUtils.ToString(obj) + addressIdentifier + response));

        }

        /// <summary>
        /// Reads only the leading numeric fields and ignores the comment. Group 4 holds the stored
        /// value and is put back into Value; group 5 is a command number used only to find the
        /// device type. A 24 bit frame's instance field follows the address.
        /// </summary>
        public static IDaliObject FromString(string s)
        {
            IDaliObject result = null;

            // The groups accept digits and '-' only. The named instance group is numbered after
            // the others, so groups 1 to 5 keep their meaning with or without it.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"([0-9-]*),(?:(?<instance>[0-9-]*),)?([0-9-]*),([0-9-]*),([0-9-]*),([0-9-]*)(.*)");
            System.Text.RegularExpressions.Match m = regex.Match(s);
            if (m.Success)
            {
                // byte.Parse throws for values outside 0..255 or for an empty group; nothing here
                // catches it.
                DaliResults readResult = (DaliResults) int.Parse(m.Groups[3].Value);
                byte value = byte.Parse(m.Groups[4].Value);
                DaliCommands command = (DaliCommands)int.Parse(m.Groups[5].Value);

                byte address = byte.Parse(m.Groups[1].Value);
                byte data = byte.Parse(m.Groups[2].Value);

                result = m.Groups["instance"].Success ? DaliUtils.Convert(address, byte.Parse(m.Groups["instance"].Value), data)
                    : DaliUtils.Convert(address, data, DaliUtils.GetDeviceType(command), true);
                if (null != result)
                {
                    result.ReadResult = readResult;
                    result.Value = value;
                }
            }

            return result;
        }




    }

    public class DaliObjectRecord
    {
        public DateTime timestamp;
        public IDaliObject obj;
    }

}
