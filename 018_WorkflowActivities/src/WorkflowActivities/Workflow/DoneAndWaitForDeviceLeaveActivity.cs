using ActivitiesInterface;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace WorkflowActivities.Workflow
{
    /// <summary>
    /// Reports the NFC device done and waits for it to leave the reader's field: for the user's
    /// word, or by watching the reader until no tag is there.
    /// </summary>
    public class DoneAndWaitForDeviceLeaveActivity : ActivityBase
    {
        public DoneAndWaitForDeviceLeaveActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            if (WaitForUserInput)
            {
                return PurposeOf(WaitForUserAction(Step.DoneAndWaitForDeviceLeave));
            }

            Storage.CurrentStep = Step.DoneAndWaitForDeviceLeave;
            return WatchTag(false);
        }
    }
}
