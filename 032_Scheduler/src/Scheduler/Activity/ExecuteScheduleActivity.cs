using WorkflowActivities;
using WorkflowActivities.Storage;

namespace Scheduler.Activity
{
    /// <summary>
    /// Runs the commands of the schedule on the device.
    /// </summary>
    public class ExecuteScheduleActivity : ActivityBase
    {
        public ExecuteScheduleActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            return Lacks("the schedule file handling");
        }
    }
}
