using System.Globalization;

namespace CommLayerInterface
{
    /// <summary>
    /// Who a device is, as memory bank 0 of IEC 62386-102 holds it: GTIN (locations 0x03-0x08),
    /// firmware version (0x09-0x0A), identification (serial) number (0x0B-0x12) and hardware
    /// version (0x13-0x14), all most significant byte first.
    /// </summary>
    public class DeviceIdentity
    {
        public ulong Gtin { get; set; }

        public ulong SerialNumber { get; set; }

        public string FirmwareVersion { get; set; }

        public string HardwareVersion { get; set; }

        /// <summary>
        /// Fills the identity from memory bank 0, read from location 0x00 on.
        /// </summary>
        public void ReadMemoryBank0(byte[] bank0)
        {
            Gtin = Number(bank0, 0x03, 6);
            FirmwareVersion = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", bank0[0x09], bank0[0x0A]);
            SerialNumber = Number(bank0, 0x0B, 8);
            HardwareVersion = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", bank0[0x13], bank0[0x14]);
        }

        private static ulong Number(byte[] bytes, int start, int count)
        {
            ulong value = 0;
            for (int i = start; i < start + count; i++)
            {
                value = (value << 8) | bytes[i];
            }

            return value;
        }
    }
}
