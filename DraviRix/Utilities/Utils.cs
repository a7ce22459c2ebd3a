/*
 * Static helpers for bit work on single bytes, reflection-based field reads and property copying,
 * and finding a control's containing form. The pattern methods share one convention: an
 * 8-character string read left to right from bit 7 down to bit 0, where '0' and '1' name a bit
 * value and 'X', 'Y' or 'A' are wildcards.
 */
using System;
using System.Xml.Serialization;
using System.Reflection;
using System.Globalization;
using System.Windows.Forms;

namespace DraviRix.Utilities
{
    public static class Utils
    {
        /// <summary>
        /// Reverses the bit order. Each pass shifts the result left and appends the next bit taken
        /// from the low end of value, so 0x01 becomes 0x80 and 0b00000110 becomes 0b01100000.
        /// </summary>
        public static byte SwapBits(byte value)
        {
            byte result = 0;
            for (byte bitIndex = 0; bitIndex < sizeof(byte) * 8; bitIndex++)
            {
                result = (byte)((result << 1) + ((value >> bitIndex) & 0x01));
            }

            return result;
        }

        /// <summary>
        /// Forces the bits named '0' or '1' and leaves every other bit of data unchanged, so
        /// "1XXXXXX0" applied to 0x01 gives 0x80. Pattern needs at least 8 characters.
        /// </summary>
        public static byte SetByteFromPattern(string pattern, byte data)
        {

            for (int i = 0; i < 8; i++)
            {
                char c = pattern[7 - i];

                if (c == '0') { data &= (byte)~(1 << i); }
                else if (c == '1') { data |= (byte)(1 << i); }
            }

            return data;

        }

        /// <summary>
        /// A '0' or '1' must match the bit in data, and any character other than these and the
        /// wildcards fails that bit. For example, "1XXXXXX0" passes for 0x80 and fails for 0x81.
        /// </summary>
        public static bool TestByteAgainstPattern(string pattern, byte data)
        {
            bool pass = true;
            for (int i = 0; i < 8; i++)
            {
                char c = pattern[7 - i];
                pass &= ((c == 'X' || c == 'Y' || c == 'A') || (c == '0' && (data & (1 << i)) == 0) || (c == '1' && (data & (1 << i)) != 0));
            }
           
            return pass;
        }

        /// <summary>
        /// A wildcard in pattern accepts any character in testPattern, but a wildcard in
        /// testPattern does not match a '0' or '1' in pattern.
        /// </summary>
        public static bool TestPatternAgainstPattern(string pattern, string testPattern)
        {
            bool pass = true;

            for (int i = 0; i < 8; i++)
            {
                char c = pattern[7 - i];
                char testChar = testPattern[7 - i];
               pass &= ((c == 'X' || c == 'Y' || c == 'A') || (c == '0' && testChar == '0') || (c == '1' && testChar == '1'));
            }

            return pass;
        }

        public static string ToBinString(byte number)
        {
           return Convert.ToString(number, 2).PadLeft(8, '0');
        }

        public static object GetObject(object parent, string childName)
        {
            Type type = parent.GetType();
            // If no non-public instance field of that name is found, GetField returns null and the
            // next line throws.
            FieldInfo childField = type.GetField(childName, BindingFlags.NonPublic | BindingFlags.Instance);
            return childField.GetValue(parent);
        }

        public static object CloneObject(object instance)
        {
            Type type = instance.GetType();
            PropertyInfo[] properties = type.GetProperties();

            // The instance is created through the parameterless constructor. Values are then
            // copied by reference, so reference-typed properties end up shared with the original.
            object clone = type.InvokeMember("", BindingFlags.CreateInstance, null, instance, null, CultureInfo.InvariantCulture); 

            foreach (PropertyInfo property in properties)
            {
                if (property.CanWrite)
                    property.SetValue(clone, property.GetValue(instance, null), null);
            }

            return clone;
        }

        /// <summary>
        /// The values are read through original's type, so clone must have the same properties.
        /// </summary>
        public static void CloneObject(object original, object clone)
        {
            Type type = original.GetType();
            PropertyInfo[] properties = type.GetProperties();

            foreach (PropertyInfo property in properties)
            {
                if (property.CanWrite)
                    property.SetValue(clone, property.GetValue(original, null), null);
            }
        }

        public static Form GetFormFromParent(Control control)
        {
            // The search starts at the parent, so the control itself is never returned. The result
            // is null if no ancestor is a Form.
            Control parent = control.Parent;
            Form form = null;

            while (parent != null)
            {
                if (parent is Form)
                {
                    form = parent as Form;
                    break;
                }
                parent = parent.Parent;
            }

            return form;
        }
    }
}
