using WorkflowActivities;
using WorkflowActivities.Storage;

namespace Traceability.Activity
{
    /// <summary>
    /// Starts the traceability session of the device.
    /// </summary>
    public class TraceabilityActivity : ActivityBase
    {
        public TraceabilityActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            return Lacks("the traceability session");
        }
    }
}
