using System.Runtime.InteropServices;

namespace DraviRix.DaliBuster2Driver
{
    /// <summary>
    /// Sample records of the ADC and the AWG, and the ADC sample of the capture queue. The records'
    /// users only pass them on, so they carry no fields yet.
    /// </summary>
    public class ADCSamples
    {
    }

    public class AWGSamples
    {
    }

    /// <summary>
    /// One ADC sample as the tester's bulk buffer holds it: its time in microseconds, the channel
    /// code (see Dalibuster2ADCControl.channel) and the 12-bit value.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct AdcDataStruct
    {
        public ulong Timestamp;
        public byte Channel;
        public ushort Value;
    }
}
