namespace DraviRix.Measurements
{
    /// <summary>
    /// Summary description for IDigIO.
    /// </summary>
    public interface IDigIO
    {
        bool Start();
        bool Stop();
        bool SetIO(int number, bool value);
        /// <summary>
        /// The level comes back through the ref argument; the bool reports success.
        /// </summary>
        bool GetIO(int number, ref bool value);

    }
}
