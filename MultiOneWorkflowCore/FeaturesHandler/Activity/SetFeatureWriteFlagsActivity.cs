using ActivitiesInterface;
using Languages.Resources;
using WorkflowActivities;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace FeaturesHandler.Activity
{
    /// <summary>
    /// Before the write to an NFC device: checks that its tag is still in the reader's field, as
    /// the write-flags step of the NFC flow does. The tag stand-in has no memory for write flags
    /// (their layout is not known here), so nothing is written to it in this step.
    /// </summary>
    public class SetFeatureWriteFlagsActivity : ActivityBase
    {
        public SetFeatureWriteFlagsActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            Storage.CurrentStep = Step.SetFeatureWriteFlags;
            if (!Nfc.IsConnected || !Nfc.IsTagPresent())
            {
                return Fail(Step.SetFeatureWriteFlagsConnectionError, ErrorCode.FH_E_SETFW_CONNECT, ComponentStrings.FeaturesHandler_Activity_SetFeatureWriteFlagsActivity_ConnectionError);
            }

            return new SuccessPurpose();
        }
    }
}
