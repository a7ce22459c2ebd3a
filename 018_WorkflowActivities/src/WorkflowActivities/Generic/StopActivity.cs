using WorkflowActivities;
using WorkflowActivities.Storage;

namespace WorkflowActivities.Generic
{
    /// <summary>
    /// The last step of every workflow.
    /// </summary>
    public class StopActivity : ActivityBase
    {
        public StopActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            return Lacks("the DALI communication layer");
        }
    }
}
