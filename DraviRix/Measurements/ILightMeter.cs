/*
 * Light meter contract: lamp state, relative output and several colour-space readings (xyY, Lab,
 * Luv, colour temperature) come back through ref parameters with a bool for success, while further
 * members analyse fades, dimming curves and flicker.
 */
namespace DraviRix.Measurements
{
    /// <summary>
    /// Summary description for ILightMeter.
    /// </summary>
    public interface ILightMeter
    {
        bool Start();
        bool Stop();
        bool GetLampState(ref bool boLampOn);
        bool GetRelativeLightOutput(ref double L);
        bool GetXyYValues(ref double x, ref double y, ref double Y);
        bool GetLabValues(ref double L, ref double a, ref double b);
        bool GetLuvValues(ref double L, ref double u, ref double v);
        bool GetTcValue(ref double Tc);
        /// <summary>
        /// Takes no arguments and returns nothing; MeasureFadeTime below returns the fade result as
        /// an int.
        /// </summary>
        void PrepareFadeTimeMeasurement();
        int MeasureFadeTime();
        void PrepareLightOutputMonitoring(string message, int measurementAccuracy);
        bool IsDimmingCurveStrictlyMonotonicallyNonIncreasing(string message, string fileName);
        bool IsDimmingCurveStrictlyMonotonicallyNonDecreasing(string message, string fileName);
        bool AnyLightFlickering(string message, string fileName);
    }
}
