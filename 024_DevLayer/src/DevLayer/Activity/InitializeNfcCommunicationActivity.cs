using WorkflowActivities;
using WorkflowActivities.Storage;

namespace DevLayer.Activity
{
    /// <summary>
    /// Opens the NFC reader and the device in its field.
    /// </summary>
    public class InitializeNfcCommunicationActivity : ActivityBase
    {
        public InitializeNfcCommunicationActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            return Lacks("the NFC communication layer");
        }
    }
}
