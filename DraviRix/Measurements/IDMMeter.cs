/*
 * Meter contract: start, stop, read the latest result, and fetch voltage or current through ref
 * parameters.
 */
namespace DraviRix.Measurements
{
    /// <summary>
    /// Summary description for IDMMeter.
    /// </summary>
    public interface IDMMeter
    {
        bool Start();
        bool Stop();
        DMMeterResult ActualValue { get; }
        bool GetActualVoltage(ref double voltage);
        bool GetActualCurrent(ref double current);

    }
}
