namespace DraviRix.Measurements
{
    /// <summary>
    /// Summary description for IADC.
    /// </summary>
    public interface IADC
    {
        bool Start();
        bool Stop();
        /// <summary>
        /// Both members take a channel number; which numbers are valid depends on the
        /// implementation.
        /// </summary>
        uint GetMaxValue(int number);
        uint Read(int number);
    }
}
