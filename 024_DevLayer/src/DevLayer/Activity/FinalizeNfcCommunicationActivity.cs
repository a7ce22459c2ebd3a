using WorkflowActivities;
using WorkflowActivities.Storage;

namespace DevLayer.Activity
{
    /// <summary>
    /// Closes the NFC reader.
    /// </summary>
    public class FinalizeNfcCommunicationActivity : ActivityBase
    {
        public FinalizeNfcCommunicationActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            return Lacks("the NFC communication layer");
        }
    }
}
