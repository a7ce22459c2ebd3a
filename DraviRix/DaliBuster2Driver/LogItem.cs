/*
 * Declares the log event names and a packed record that holds a timestamp, an event byte and a
 * data word.
 */
using System.Runtime.InteropServices;

namespace DraviRix.DaliBuster2Driver
{
    /// <summary>
    /// Members number from 0 in declaration order, so inserting a member shifts the values of all
    /// members after it.
    /// </summary>
    public enum LogEvents
    {
        LOG_CLOCK_OVERFLOW,
        BITSCOPE_BUFFER_OVERFLOW,
        FRAMESCOPE_BUFFER_OVERFLOW,
        DECODER_TE_WRITE,
        DECODER_MIN_TE_WRITE,
        DECODER_MAX_TE_WRITE,
        DECODER_MIN_2TE_WRITE,
        DECODER_MAX_2TE_WRITE,
        INJECTOR_START,
        INJECTOR_STOP,
        FREESTYLE_INJECTOR_START,
        FREESTYLE_INJECTOR_STOP,
        DALI_BUS_POWER_DOWN,
        DALI_BUS_POWER_RESTORE,
        LOG_TEST_EVENT,
        DECODER_STOPCONDITION_WRITE,
        DALI_ANSWER_TIMEOUT,
        MAIN_LOOP_STARTING
    };

    /// <summary>
    /// Pack = 1 leaves no padding, so the record is 9 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct ObjLogItem_t
    {
        public uint Timestamp;
        public byte Event;
        public uint Data;
    }
}
