using WorkflowActivities;
using WorkflowActivities.Storage;

namespace DevLayer.Activity
{
    /// <summary>
    /// Opens the DALI interface on the selected port.
    /// </summary>
    public class InitializeCommunicationActivity : ActivityBase
    {
        public InitializeCommunicationActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            return Lacks("the DALI communication layer");
        }
    }
}
