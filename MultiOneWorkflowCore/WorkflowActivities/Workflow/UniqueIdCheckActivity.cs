/*
 * Refuses a device whose serial number this activity object has already seen, but only when
 * CheckUniqueId is set; the seen serials are kept in a set for as long as this object lives.
 */
using System.Collections.Generic;
using ActivitiesInterface;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace WorkflowActivities.Workflow
{
    /// <summary>
    /// When asked to (CheckUniqueId), refuses a device this run has already processed, known by
    /// its serial number.
    /// </summary>
    public class UniqueIdCheckActivity : ActivityBase
    {
        private readonly HashSet<ulong> _processed = new HashSet<ulong>();

        public UniqueIdCheckActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            Storage.CurrentStep = Step.UniqueIdCheck;
            var serialNumber = Storage.ReadDevice.Identity.SerialNumber;
            // Add runs first and records every serial, even while the check is off, so a serial
            // seen then fails later once CheckUniqueId is on.
            if (!_processed.Add(serialNumber) && Storage.CheckUniqueId)
            {
                var message = "The device with serial number " + serialNumber + " has been processed already.";
                return Fail(Step.UniqueIdCheckFailure, message, message);
            }

            return new SuccessPurpose();
        }
    }
}
