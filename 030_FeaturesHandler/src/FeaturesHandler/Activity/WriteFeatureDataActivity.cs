using WorkflowActivities;
using WorkflowActivities.Storage;

namespace FeaturesHandler.Activity
{
    /// <summary>
    /// Writes the features to the device.
    /// </summary>
    public class WriteFeatureDataActivity : ActivityBase
    {
        public WriteFeatureDataActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            return Lacks("the feature file handling");
        }
    }
}
