namespace DraviRix.DaliBuster2Driver
{
    /// <summary>
    /// Implicit values from 0 in listed order, matched against ObjDaliFrame_t.ErrorCode. Inserting
    /// or reordering shifts every later code.
    /// </summary>
    public enum FrameErrors
    {
        /// <summary>
        /// No error present
        /// </summary>
        DALI_ERROR_NO_ERROR,
        /// <summary>
        /// Framing error, missing start bit or idle state is low
        /// </summary>
        DALI_ERROR_STARTBIT_ERROR,
        /// <summary>
        /// DALI decoder TH is shorter than datasheet based Te min
        /// </summary>
        DALI_ERROR_SHORT_HIGHTIME_ERROR,
        /// <summary>
        /// DALI decoder TH is longer than datasheet based Te max
        /// </summary>
        DALI_ERROR_LONG_HIGHTIME_ERROR,
        /// <summary>
        /// DALI decoder TH is in the blind spot between 2Te and Te
        /// </summary>
        DALI_ERROR_HIGHTIME_BETWEEN_RANGES_ERROR,

        /// <summary>
        /// DALI decoder TL is shorter than datasheet based Te min
        /// </summary>
        DALI_ERROR_SHORT_LOWTIME_ERROR,
        /// <summary>
        /// DALI decoder TL is longer than datasheet based Te max
        /// </summary>
        DALI_ERROR_LONG_LOWTIME_ERROR,
        /// <summary>
        /// DALI decoder TL is in the blind spot between 2Te and Te
        /// </summary>
        DALI_ERROR_LOWTIME_BETWEEN_RANGES_ERROR,

        /// <summary>
        /// Short low time, long high time
        /// </summary>
        DALI_ERROR_SHORT_LOW_LONG_HIGH,

        /// <summary>
        /// Low time greater than 2*TE, long high time
        /// </summary>
        DALI_ERROR_LONG_LOW_LONG_HIGH,
        /// <summary>
        /// Low time greater than 2*TE, short high time
        /// </summary>
        DALI_ERROR_LONG_LOW_SHORT_HIGH,
    }
}
