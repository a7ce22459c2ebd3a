/*
 * Declares a colorimeter calibration setter and a readable software version string.
 */
namespace DraviRix.Measurements
{
    public interface IColorimeter
    {
        void SetCalibrationSettings(CalibrationSettingsC2 calibSettings);

        string SoftwareVersion { get;}

    }
}
