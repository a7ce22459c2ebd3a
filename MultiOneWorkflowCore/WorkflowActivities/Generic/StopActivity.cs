using ActivitiesInterface;
using CommLayerInterface;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace WorkflowActivities.Generic
{
    /// <summary>
    /// The last step of every workflow: closes an interface a failed run left open. The exit code
    /// stays as the run left it.
    /// </summary>
    public class StopActivity : ActivityBase
    {
        public StopActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            Storage.CurrentStep = Step.Stop;
            if (Storage.CommunicationManager != null && (Storage.CommunicationType == CommType.Dali || Storage.CommunicationType == CommType.Nfc))
            {
                Storage.CommunicationManager.GetCommunicationHandler(Storage.CommunicationType).Disconnect();
            }
            return new SuccessPurpose();
        }
    }
}
