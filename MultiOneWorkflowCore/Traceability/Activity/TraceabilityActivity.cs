using System;
using System.Globalization;
using ActivitiesInterface;
using WorkflowActivities;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace Traceability.Activity
{
    /// <summary>
    /// Starts the traceability session before anything is written: which device (GTIN and serial
    /// number, when one was identified) is changed, when, and with which file; in the log file.
    /// </summary>
    public class TraceabilityActivity : ActivityBase
    {
        public TraceabilityActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            Storage.CurrentStep = Step.StartingTraceabilitySession;
            var device = Storage.ReadDevice?.Identity;
            Log(string.Format(CultureInfo.InvariantCulture, "Traceability: {0}, {1:u}, {2}",
                device == null ? "the gear on the bus" : "GTIN " + device.Gtin + ", serial number " + device.SerialNumber, DateTime.Now, Storage.FileLocation ?? Storage.SchedulerFileLocation),
                LoggableEventArgs.Levels.Info, LoggableEventArgs.Type.LogFile);
            return new SuccessPurpose();
        }
    }
}
