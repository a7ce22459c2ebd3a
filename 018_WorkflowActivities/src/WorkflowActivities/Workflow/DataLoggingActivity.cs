using WorkflowActivities;
using WorkflowActivities.Storage;

namespace WorkflowActivities.Workflow
{
    /// <summary>
    /// Writes the data-logging record of the device.
    /// </summary>
    public class DataLoggingActivity : ActivityBase
    {
        public DataLoggingActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            return Lacks("the data logging");
        }
    }
}
