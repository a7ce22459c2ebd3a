using ActivitiesInterface;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace WorkflowActivities.Workflow
{
    /// <summary>
    /// Waits for an NFC device in the reader's field: for the user's word, or by watching the
    /// reader until a tag is there. Terminating the run cancels the wait.
    /// </summary>
    public class WaitForDeviceActivity : ActivityBase
    {
        public WaitForDeviceActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            if (WaitForUserInput)
            {
                return PurposeOf(WaitForUserAction(Step.WaitForDevicePresent));
            }

            Storage.CurrentStep = Step.WaitForDevicePresent;
            return WatchTag(true);
        }
    }
}
