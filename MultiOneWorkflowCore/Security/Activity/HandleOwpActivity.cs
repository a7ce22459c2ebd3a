using ActivitiesInterface;
using WorkflowActivities;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace Security.Activity
{
    /// <summary>
    /// The step of the desktop program's flows that handles a device's OEM write protection. No
    /// such protection is known here beyond the memory banks' lock bytes, which SetAccessLevel
    /// opens: the step logs that and goes on.
    /// </summary>
    public class HandleOwpActivity : ActivityBase
    {
        public HandleOwpActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            Storage.CurrentStep = Step.HandleOwp;
            Log("No OEM write protection to handle on " + Storage.ReadDevice?.DisplayName + ".");
            return new SuccessPurpose();
        }
    }
}
