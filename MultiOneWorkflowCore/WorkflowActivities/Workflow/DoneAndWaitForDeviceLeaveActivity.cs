using ActivitiesInterface;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace WorkflowActivities.Workflow
{
    /// <summary>
    /// Reports the NFC device done and waits for it to leave the reader's field by watching the
    /// reader until no tag is there; the desktop program's page only shows the wait.
    /// </summary>
    public class DoneAndWaitForDeviceLeaveActivity : ActivityBase
    {
        public DoneAndWaitForDeviceLeaveActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            Storage.CurrentStep = Step.DoneAndWaitForDeviceLeave;
            return WatchTag(false);
        }
    }
}
