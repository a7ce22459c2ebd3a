using WorkflowActivities;
using WorkflowActivities.Storage;

namespace Scheduler.Activity
{
    /// <summary>
    /// Loads the schedule file the storage names.
    /// </summary>
    public class LoadScheduleFileActivity : ActivityBase
    {
        public LoadScheduleFileActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            return Lacks("the schedule file handling");
        }
    }
}
