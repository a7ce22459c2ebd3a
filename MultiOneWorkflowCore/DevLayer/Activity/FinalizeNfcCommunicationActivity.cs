/*
 * Ends NFC communication by marking the finalizing step, then either fails with the
 * finalize-communication error or disconnects the reader and reports success.
 */
using ActivitiesInterface;
using Languages.Resources;
using WorkflowActivities;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace DevLayer.Activity
{
    /// <summary>
    /// Closes the NFC reader.
    /// </summary>
    public class FinalizeNfcCommunicationActivity : ActivityBase
    {
        public FinalizeNfcCommunicationActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            Storage.CurrentStep = Step.FinalizingCommunication;
            // A reader that was never opened, or is already closed, counts as a failed finalize
            // rather than a harmless no-op.
            if (!Nfc.IsConnected)
            {
                return Fail(Step.FinalizingCommunicationError, ErrorCode.DL_FINALIZECOMM_FAILED, ComponentStrings.DeviceLayer_Activity_FinalizeCommunicationActivity_Failed);
            }

            Nfc.Disconnect();
            return new SuccessPurpose();
        }
    }
}
