using ActivitiesInterface;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace WorkflowActivities.Workflow
{
    /// <summary>
    /// Reports the device done and asks for the next one to be connected; waiting for the user,
    /// until the page is confirmed.
    /// </summary>
    public class DoneAndConnectNextDeviceActivity : ActivityBase
    {
        public DoneAndConnectNextDeviceActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            return WaitForUserInput ? PurposeOf(WaitForUserAction(Step.DoneAndConnectNextDevice)) : new SuccessPurpose();
        }
    }
}
