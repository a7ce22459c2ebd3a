using ActivitiesInterface;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace WorkflowActivities.Workflow
{
    /// <summary>
    /// Asks for a DALI device to be connected; waiting for the user, it goes on when the page says
    /// one is (DeviceConnected), else at once: identification then finds the device or not.
    /// </summary>
    public class WaitForConnectedDeviceActivity : ActivityBase
    {
        public WaitForConnectedDeviceActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            Storage.DeviceConnected = false;
            return WaitForUserInput ? PurposeOf(WaitForUserAction(Step.WaitForConnectedDevice)) : new SuccessPurpose();
        }
    }
}
