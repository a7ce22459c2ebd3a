/*
 * Contract for an electrical meter that measures pulse widths, edge times, voltage levels and
 * phase current, and can also capture images, set cursors and set up triggering. Each query
 * returns a bool for success and hands its measured value back through ref parameters, so callers
 * must check the bool before trusting the value.
 */
using System;

namespace DraviRix.Measurements
{
    /// <summary>
    /// Summary description for IElectricalMeter.
    /// </summary>
    public interface IElectricalMeter
    {
        //the interface methods must not have an access modifier (e.g. public)
        //all its methods are public automatically.
        bool Start();
        bool Stop();
        bool PrepareForMeasurement(string message);
        bool PrepareForMeasurement1(string message);

        bool scopeWaveScanPreparations(double voltagelevel);

        bool GetHighPulseWidthAt8V(int pulseNumber, ref double measuredValue);
        /// <summary>
        /// Takes an array of pulse values plus an extra int, and hands back the numbers and widths
        /// of pulses judged erroneous through the ref arrays, which the implementation may replace.
        /// </summary>
        bool GetLowHighPulseWidthAt8V(int[] LowHighPulseArray, int value1, ref int[] ErrorNumPul, ref double[] ErrPulWidthVal);
        /// <summary>
        /// Same inputs and error outputs as the previous method, plus arrays and counts for
        /// half-bit and double-half-bit samples.
        /// </summary>
        bool GetLowHighPulseWidthSamplesAt8V(int[] LowHighPulseArray, int value1, ref int[] ErrorNumPul, ref double[] ErrPulWidthVal, ref double[] halfBitValAry, ref double[] doubleHalfBitValAry, ref int halfBitCnt, ref int doubleHalfBitCnt);

        bool GetLowPulseWidthAt8V(int pulseNumber, ref double measuredValue);
        bool GetHighPulseWidthAtLevel(double voltageLevel, int pulseNumber, ref double measuredValue);
        bool GetLowPulseWidthAtLevel(double voltageLevel, int pulseNumber, ref double measuredValue);

        bool GetFallTimeRelative(int edgeNumber, ref double timeValue);
        bool GetRiseTimeRelative(int edgeNumber, ref double timeValue);

        /// <summary>
        /// Unlike the relative variants above, these take explicit Vlow and Vhigh thresholds for
        /// the edge.
        /// </summary>
        bool GetFallTimeAbsolute(int edgeNumber, double Vlow, double Vhigh, ref double timeValue);
        bool GetRiseTimeAbsolute(int edgeNumber, double Vlow, double Vhigh, ref double timeValue);

        bool GetVhigh(ref double vHighValue);
        bool GetVlow(ref double vLowValue);
        bool GetVRise(ref double vRisetimeValue);
       
        bool GetPoint(ref double Powerintvalue);
        bool GetPhasecurrent(ref double iPhasevalue, String PhaseCurrent);
        bool CaptureImage(String imageName);
        bool SetCursors(double Y1, double Y2);
        bool getScopeStopStatus();
        bool Normaltrigger();

        bool BitViolationMeasureSetup();

    }
}
