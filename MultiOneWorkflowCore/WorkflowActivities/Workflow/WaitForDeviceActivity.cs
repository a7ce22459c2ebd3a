using ActivitiesInterface;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace WorkflowActivities.Workflow
{
    /// <summary>
    /// Waits for an NFC device in the reader's field by watching the reader until a tag is there;
    /// the desktop program's page only shows the wait. Terminating the run cancels the wait.
    /// </summary>
    public class WaitForDeviceActivity : ActivityBase
    {
        public WaitForDeviceActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            Storage.CurrentStep = Step.WaitForDevicePresent;
            return WatchTag(true);
        }
    }
}
