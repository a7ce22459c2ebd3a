using ActivitiesInterface;
using WorkflowActivities;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace DevLayer.Activity
{
    /// <summary>
    /// Locks the memory banks the features were written to again.
    /// </summary>
    public class ResetAccessLevelActivity : ActivityBase
    {
        public ResetAccessLevelActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            Storage.CurrentStep = Step.ResettingAccessLevel;
            return SetMemoryBankLocks(true);
        }
    }
}
