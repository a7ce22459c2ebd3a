using WorkflowActivities;
using WorkflowActivities.Storage;

namespace WorkflowActivities.Generic
{
    /// <summary>
    /// Checks the settings and files of the run before it starts.
    /// </summary>
    public class PrepareSystemActivity : ActivityBase
    {
        public PrepareSystemActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            return Lacks("the DALI communication layer");
        }
    }
}
