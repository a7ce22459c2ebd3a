using WorkflowActivities;
using WorkflowActivities.Storage;

namespace Scheduler.Activity
{
    /// <summary>
    /// Checks the loaded schedule.
    /// </summary>
    public class CheckSchedulerActivity : ActivityBase
    {
        public CheckSchedulerActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            return Lacks("the schedule file handling");
        }
    }
}
