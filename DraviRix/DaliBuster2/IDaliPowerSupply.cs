namespace DraviRix.DaliBuster2
{
    /// <summary>
    /// Gives you control of the Dali power supply
    /// </summary>
    public interface IDaliPowerSupply
    {
        /// <summary>
        /// Voltage and Current are raw unsigned 16-bit settings, 0 to 65535.
        /// </summary>
        ushort Voltage { get; set; }
        ushort Current { get; set; }
        bool Enable { get; set; }
        ushort ClampVoltageAWG { get; set; }
        /// <summary>
        /// Raw setting of the voltage the AWG circuit puts out, 0 to 4095 like the clamp.
        /// </summary>
        ushort VoltageAWG { get; set; }
    }
}
