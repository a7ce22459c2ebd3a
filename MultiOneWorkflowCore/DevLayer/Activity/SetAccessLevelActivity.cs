/*
 * Unlocks the memory banks used for the features before writing. The work is in
 * SetMemoryBankLocks, where false unlocks; ResetAccessLevelActivity calls it with true to lock
 * them again.
 */
using ActivitiesInterface;
using WorkflowActivities;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace DevLayer.Activity
{
    /// <summary>
    /// Opens the memory banks the features are written to.
    /// </summary>
    public class SetAccessLevelActivity : ActivityBase
    {
        public SetAccessLevelActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            Storage.CurrentStep = Step.SettingAccessLevel;
            return SetMemoryBankLocks(false);
        }
    }
}
