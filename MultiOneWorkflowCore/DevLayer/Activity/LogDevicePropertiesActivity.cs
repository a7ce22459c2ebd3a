/*
 * Writes the identified device's name and identity fields to the log at Info level, one line each.
 * For a DALI gear it adds the device type and short address. The log type chosen at construction
 * decides whether verbosity can filter these lines.
 */
using ActivitiesInterface;
using DaliCommunicationModule;
using WorkflowActivities;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace DevLayer.Activity
{
    /// <summary>
    /// Logs the properties of the identified device; created with true, it logs them always,
    /// whatever the verbosity.
    /// </summary>
    public class LogDevicePropertiesActivity : ActivityBase
    {
        private readonly LoggableEventArgs.Type _logType;

        /// <summary>
        /// Never waits for user input, whatever the workflow asks.
        /// </summary>
        public LogDevicePropertiesActivity(WorkflowStorage storage, bool logAlways)
            : base(storage, false)
        {
            // LogAlways makes the lines bypass verbosity; LogNormal leaves them subject to it.
            _logType = logAlways ? LoggableEventArgs.Type.LogAlways : LoggableEventArgs.Type.LogNormal;
        }

        protected override object Execute()
        {
            Storage.CurrentStep = Step.LogDeviceProperties;
            // Needs a successful identification, because ReadDevice and its Identity are used
            // without a null check.
            var device = Storage.ReadDevice;
            var dali = device.Identity as DaliDevice;
            Log("Device: " + device.DisplayName, LoggableEventArgs.Levels.Info, _logType);
            Log("GTIN: " + device.Identity.Gtin, LoggableEventArgs.Levels.Info, _logType);
            Log("Serial number: " + device.Identity.SerialNumber, LoggableEventArgs.Levels.Info, _logType);
            Log("Firmware version: " + device.Identity.FirmwareVersion, LoggableEventArgs.Levels.Info, _logType);
            Log("Hardware version: " + device.Identity.HardwareVersion, LoggableEventArgs.Levels.Info, _logType);
            if (dali != null)
            {
                Log("Device type: " + dali.DeviceType, LoggableEventArgs.Levels.Info, _logType);
                // A gear whose short address was deleted logs an empty value here, since
                // concatenating null adds nothing.
                Log("Short address: " + dali.ShortAddress, LoggableEventArgs.Levels.Info, _logType);
            }

            return new SuccessPurpose();
        }
    }
}
