using WorkflowActivities;
using WorkflowActivities.Storage;

namespace FeaturesHandler.Activity
{
    /// <summary>
    /// Checks that the features of the file fit the device.
    /// </summary>
    public class CheckIfDeviceMatchesFileActivity : ActivityBase
    {
        public CheckIfDeviceMatchesFileActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            return Lacks("the feature file handling");
        }
    }
}
