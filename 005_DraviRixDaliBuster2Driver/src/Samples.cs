namespace DraviRix.DaliBuster2Driver
{
    /// <summary>
    /// Sample records of the ADC and the AWG, and the ADC sample block of the capture queue. Their
    /// users only pass them on, so they carry no fields yet.
    /// </summary>
    public class ADCSamples
    {
    }

    public class AWGSamples
    {
    }

    public struct AdcDataStruct
    {
    }
}
