using WorkflowActivities;
using WorkflowActivities.Storage;

namespace FeaturesHandler.Activity
{
    /// <summary>
    /// Reads the features back from the device.
    /// </summary>
    public class ReadFeatureDataActivity : ActivityBase
    {
        public ReadFeatureDataActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            return Lacks("the feature file handling");
        }
    }
}
