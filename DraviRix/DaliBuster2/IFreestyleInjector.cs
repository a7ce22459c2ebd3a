using DraviRix.Dali;
using DraviRix.DaliBuster2Driver;

namespace DraviRix.DaliBuster2
{
    /// <summary>
    /// Content is built by successive Append calls, so call order sets the order in the injected
    /// sequence.
    /// </summary>
    public interface IFreestyleInjector
    {
        /// <summary>
        /// numBytes is a ushort, so the count tops out at 65535 bytes.
        /// </summary>
        ushort numBytes{ get; set; }                  //!< number of bytes in the injector.
        

       
        uint inter_inj_time { get; set; }         //!< time in ms between two injections.
        uint repeat { get; set; }                 //!< number of times to repeat this freestyle injector.
        uint startDelay { get; set; }             //!< delay before the start of the FreestyleInjector.

        byte[] Data { get; set; }              //!< Array to store the freeStyle injector data. Made visible so that the GUI can use it.
        /// <summary>
        /// The levels are signed shorts, so either level may be negative.
        /// </summary>
        short V_High { get; set; }              //!< Vpp defining High data level
        short V_Low { get; set; }               //!< Vpp defining Low data level
        bool MarkFrameAsBackwardFrame(uint FrameNumber);
        bool Start();
        bool Save();
        bool Recall();
        bool Reset();
        /// <summary>
        /// The plain appends return a bool status; the AWG appends return void and give no status.
        /// </summary>
        bool AppendIdle(ulong idleTimeInMicroSeconds);
        bool AppendPulse(ulong pulseTimeInMicroSeconds);
        void AppendIdleAWG(ulong idleTimeInMicroSeconds);
        void AppendPulseAWG(ulong pulseTimeInMicroSeconds);
        void AppendHoldAndHighAWG(ulong RiseTimeInMicroSeconds, ulong pulseTimeInMicroSeconds);
        void AppendHighAndHoldAWG(ulong RiseTimeInMicroSeconds, ulong idleTimeInMicroSeconds);
        void AppendLowAndHoldAWG(ulong FallTimeInMicroSeconds, ulong pulseTimeInMicroSeconds);
        /// <summary>
        /// Bits are given as a string; AppendBitsAWG has an overload that also takes rise, fall and
        /// both half-bit times.
        /// </summary>
        bool AppendBits(string bits);
        bool AppendBitsAWG(string bits);
        bool AppendBitsAWG(string bits, ulong RiseTime, ulong FallTime, ulong halfBitTimeHighInMicroSeconds, ulong halfBitTimeLowInMicroSeconds);
        /// <summary>
        /// Each entry is a duration in microseconds; ulong allows spans beyond the uint range used
        /// by the plain overloads.
        /// </summary>
        void AppendAWG(ulong[] timeInMicroSeconds);

        /// <summary>
        /// IDaliObject support in AWG only.
        /// </summary>
        /// <param name="obj"></param>
        void AppendAWG(IDaliObject obj);

        /// <summary>
        /// IDaliObject support in AWG only.
        /// </summary>
        /// <param name="obj"></param>
        void AppendAWG(IDaliObject obj, bool insertStartBit, bool insertStopCondition);

        /// <summary>
        /// With AWG you can control RiseTime and FallTime for each bit.
        /// Faster rise time equals faster reaction time from DALI devices. 
        /// </summary>
        /// <param name="dataBytes">actual bytes in frame</param>
        /// <param name="halfBitTimeHighPerByteInMicroSeconds">How long to keep each bit high</param>
        /// <param name="halfBitTimeLowPerByteInMicroSeconds">How long to keep each bit low</param>
        void AppendAWG(byte[] dataBytes, ulong[] halfBitTimeHighPerByteInMicroSeconds, ulong[] halfBitTimeLowPerByteInMicroSeconds);

        /// <summary>
        /// With AWG you can control RiseTime and FallTime for each bit.
        /// Faster rise time equals faster reaction time from DALI devices.
        /// </summary>
        /// <param name="dataBytes">actual bytes in frame</param>
        /// <param name="insertStartBit">whether to add a startbit to the frame</param>
        /// <param name="insertStopCondition">wether to add a stopcondition to the frame</param>
        /// <param name="halfBitTimeHighPerByteInMicroSeconds">How long to hold each bit sent, high</param>
        /// <param name="halfBitTimeLowPerByteInMicroSeconds">How long to hold each bit sent, low</param>
        void AppendAWG(byte[] dataBytes, bool insertStartBit, bool insertStopCondition, ulong[] halfBitTimeHighPerByteInMicroSeconds, ulong[] halfBitTimeLowPerByteInMicroSeconds);
        bool Append(IDaliObject obj);
        bool Append(IDaliObject obj, bool insertStartBit, bool insertStopCondition);
        /// <summary>
        /// One high and one low half-bit time apply to every bit; the array overloads below take
        /// one value per element.
        /// </summary>
        bool Append(IDaliObject obj, uint halfBitTimeHighInMicroSeconds, uint halfBitTimeLowInMicroSeconds);
        bool Append(IDaliObject obj, uint[] halfBitTimeHighInMicroSeconds, uint[] halfBitTimeLowInMicroSeconds, byte[] RiseTime, byte[] FallTime);
        /// <summary>
        /// bitToReplace selects one bit whose edges are swapped for replacementEdges.
        /// </summary>
        bool Append(byte[] dataBytes, int bitToReplace, DaliBuster2Edge[] replacementEdges);
        bool Append(byte[] dataBytes, bool insertStartBit, bool insertStopCondition, int bitToReplace, DaliBuster2Edge[] replacementEdges);
        bool Append(byte dataByte);
        bool Append(byte dataByte, bool insertStartBit, bool insertStopCondition);
        /// <summary>
        /// Rise and fall times are bytes here, 0 to 255, while the AWG overloads take them as
        /// ulong.
        /// </summary>
        bool Append(byte dataByte, byte RiseTime, byte FallTime, uint halfBitTimeHighInMicroSeconds, uint halfBitTimeLowInMicroSeconds);
        bool Append(byte[] dataBytes);
        bool Append(byte[] dataBytes, bool insertStartBit, bool insertStopCondition);
        bool Append(byte[] dataBytes, uint halfBitTimeHighInMicroSeconds, uint halfBitTimeLowInMicroSeconds);
        bool Append(byte[] dataBytes, byte[] RiseTimeInMicroSeconds, byte[] FallTimeInMicroSeconds);
        bool Append(byte[] dataBytes, bool StartBit, bool stopBit, byte[] RiseTimeInMicroSeconds, byte[] FallTimeInMicroSeconds);
        bool Append(byte[] dataBytes, bool insertStartBit, bool insertStopCondition, uint[] halfBitTimeHighInMicroSeconds, uint[] halfBitTimeLowInMicroSeconds, byte[] RiseTimeInMicroSeconds, byte[] FallTimeInMicroSeconds);
        bool Append(byte[] dataBytes, uint[] halfBitTimeHighPerByteInMicroSeconds, uint[] halfBitTimeLowPerByteInMicroSeconds);
        bool Append(byte[] dataBytes, bool insertStartBit, bool insertStopCondition, uint[] halfBitTimeHighPerByteInMicroSeconds, uint[] halfBitTimeLowPerByteInMicroSeconds);
        /// <summary>
        /// Appends the given edges directly instead of encoding bytes.
        /// </summary>
        bool Append(DaliBuster2Edge[] edges);
        bool Append(byte[] dataBytes, uint[] halfBitTimeHighPerByteInMicroSeconds, uint[] halfBitTimeLowPerByteInMicroSeconds, byte[] RiseTimeInMicroSeconds, byte[] FallTimeInMicroSeconds);
    }
}
