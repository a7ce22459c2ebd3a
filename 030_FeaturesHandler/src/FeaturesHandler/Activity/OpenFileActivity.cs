using WorkflowActivities;
using WorkflowActivities.Storage;

namespace FeaturesHandler.Activity
{
    /// <summary>
    /// Reads the feature file the storage names.
    /// </summary>
    public class OpenFileActivity : ActivityBase
    {
        public OpenFileActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            return Lacks("the feature file handling");
        }
    }
}
