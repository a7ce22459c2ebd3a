namespace DraviRix.Measurements
{
    /// <summary>
    /// Summary description for IDAC.
    /// </summary>
    public interface IDAC
    {
        bool Start();
        bool Stop();
        /// <summary>
        /// The return value reports success; valid channel numbers depend on the implementation.
        /// </summary>
        bool SetDac(int number, uint value);
    }
}
