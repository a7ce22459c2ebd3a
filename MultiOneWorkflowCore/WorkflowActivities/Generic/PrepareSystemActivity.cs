using ActivitiesInterface;
using CommLayer;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace WorkflowActivities.Generic
{
    /// <summary>
    /// Prepares the run: the communication manager the later steps reach the interface through,
    /// set to the kind of interface the run uses. The command line gives none, the desktop
    /// program keeps its own.
    /// </summary>
    public class PrepareSystemActivity : ActivityBase
    {
        public PrepareSystemActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            Storage.CurrentStep = Step.PrepareSystem;
            if (Storage.CommunicationManager == null)
            {
                Storage.CommunicationManager = new CommunicationManager();
            }

            Storage.CommunicationManager.CurrentCommType = Storage.CommunicationType;
            return new SuccessPurpose();
        }
    }
}
