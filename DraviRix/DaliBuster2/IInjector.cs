using DraviRix.Dali;





namespace DraviRix.DaliBuster2
{
    public interface IInjector
    {
        int Id { get; }
        ushort timeTE { get; set; }
        /// <summary>
        /// numBits is a byte, so one injector frame holds at most 255 bits.
        /// </summary>
        byte numBits { get; set; }
        byte[] Data { get; set; }
        uint inter_inj_time { get; set; }         //!< time in ms between two injections.
        uint repeat { get; set; }                 //!< number of times to repeat this injector.
        uint startDelay { get; set; }             //!< time in microseconds for flanks around start bit flank in start condition
        bool Start();
        bool Save();
        bool Recall();
    }
}
