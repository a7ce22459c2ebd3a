using WorkflowActivities;
using WorkflowActivities.Storage;

namespace FeaturesHandler.Activity
{
    /// <summary>
    /// Turns the features of the file into the data to write.
    /// </summary>
    public class ConvertFeatureDataActivity : ActivityBase
    {
        public ConvertFeatureDataActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            return Lacks("the feature file handling");
        }
    }
}
