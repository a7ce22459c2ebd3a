using WorkflowActivities;
using WorkflowActivities.Storage;

namespace FeaturesHandler.Activity
{
    /// <summary>
    /// Marks on the NFC device which features are written.
    /// </summary>
    public class SetFeatureWriteFlagsActivity : ActivityBase
    {
        public SetFeatureWriteFlagsActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            return Lacks("the NFC communication layer");
        }
    }
}
