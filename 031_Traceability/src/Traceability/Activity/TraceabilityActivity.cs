using System;
using System.Globalization;
using ActivitiesInterface;
using Languages.Resources;
using WorkflowActivities;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace Traceability.Activity
{
    /// <summary>
    /// Starts the traceability session of the device before anything is written to it: which
    /// device (GTIN and serial number) is changed, when, and with which file.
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
            if (Storage.ReadDevice == null)
            {
                return Fail(Step.TraceabilitySessionFailed, ErrorCode.TL_TRACEABILITY_FAILED, ComponentStrings.Traceability_Activity_TraceabilityActivity_Failure);
            }

            Log(string.Format(CultureInfo.InvariantCulture, "Traceability: GTIN {0}, serial number {1}, {2:u}, {3}",
                Storage.ReadDevice.Identity.Gtin, Storage.ReadDevice.Identity.SerialNumber, DateTime.Now, Storage.FileLocation ?? Storage.SchedulerFileLocation),
                LoggableEventArgs.Levels.Info, LoggableEventArgs.Type.LogFile);
            return new SuccessPurpose();
        }
    }
}
