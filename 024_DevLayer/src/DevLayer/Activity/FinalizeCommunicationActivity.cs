using WorkflowActivities;
using WorkflowActivities.Storage;

namespace DevLayer.Activity
{
    /// <summary>
    /// Closes the DALI interface.
    /// </summary>
    public class FinalizeCommunicationActivity : ActivityBase
    {
        public FinalizeCommunicationActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            return Lacks("the DALI communication layer");
        }
    }
}
