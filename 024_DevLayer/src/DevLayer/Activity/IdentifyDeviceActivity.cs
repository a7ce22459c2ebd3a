using WorkflowActivities;
using WorkflowActivities.Storage;

namespace DevLayer.Activity
{
    /// <summary>
    /// Finds the one device to work on and checks that it is supported.
    /// </summary>
    public class IdentifyDeviceActivity : ActivityBase
    {
        private readonly bool _ignoreWarnings;
        private readonly ApplicationProfile _applicationProfile;

        public IdentifyDeviceActivity(WorkflowStorage storage, bool waitForUserInput, bool ignoreWarnings, ApplicationProfile applicationProfile)
            : base(storage, waitForUserInput)
        {
            _ignoreWarnings = ignoreWarnings;
            _applicationProfile = applicationProfile;
        }

        protected override object Execute()
        {
            return Lacks("the DALI communication layer");
        }
    }
}
