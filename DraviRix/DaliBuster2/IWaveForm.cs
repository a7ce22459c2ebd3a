using DraviRix.DaliBuster2Driver;





namespace DraviRix.DaliBuster2
{
    /// <summary>
    /// A WaveForm contains wave form data
    /// </summary>
    public interface IWaveForm
    {
        int Id { get; }
        /// <summary>
        /// Samples are unsigned 16-bit values, 0 to 65535; Save writes them to nvRam.
        /// </summary>
        ushort[] WaveForm { get; set; }

        /// <summary>
        /// Save Waveform to nvRam
        /// </summary>
        /// <returns></returns>
        bool Save();
        bool Recall();
    }



}
