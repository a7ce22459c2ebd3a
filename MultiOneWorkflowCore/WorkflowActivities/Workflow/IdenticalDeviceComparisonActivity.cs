/*
 * Compares each device's GTIN with the GTIN of the first device this activity instance saw. On a
 * difference it fails on the DevicesNotMatchingError step with both GTINs in the message. The
 * first GTIN lives in a field, so the comparison spans devices only while the same instance is
 * reused.
 */
using ActivitiesInterface;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace WorkflowActivities.Workflow
{
    /// <summary>
    /// Checks that each device of a run is of the same kind (GTIN) as the first one.
    /// </summary>
    public class IdenticalDeviceComparisonActivity : ActivityBase
    {
        private ulong? _firstGtin;

        public IdenticalDeviceComparisonActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            Storage.CurrentStep = Step.CheckIfDevicesAreTheSame;
            var gtin = Storage.ReadDevice.Identity.Gtin;
            // The first call stores its own GTIN, so the first device always matches.
            _firstGtin = _firstGtin ?? gtin;
            if (gtin != _firstGtin)
            {
                var message = "The device (GTIN " + gtin + ") is not of the kind of the first device (GTIN " + _firstGtin + ").";
                return Fail(Step.DevicesNotMatchingError, message, message);
            }

            return new SuccessPurpose();
        }
    }
}
