using WorkflowActivities;
using WorkflowActivities.Storage;

namespace WorkflowActivities.Workflow
{
    /// <summary>
    /// Checks that the device is of the same kind as the first one of the run.
    /// </summary>
    public class IdenticalDeviceComparisonActivity : ActivityBase
    {
        public IdenticalDeviceComparisonActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            return Lacks("the feature file handling");
        }
    }
}
