/*
 * A workflow step that closes the open DALI interface, and fails with the finalize error step and
 * code when none is open.
 */
using ActivitiesInterface;
using Languages.Resources;
using WorkflowActivities;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace DevLayer.Activity
{
    /// <summary>
    /// Closes the DALI interface.
    /// </summary>
    public class FinalizeCommunicationActivity : ActivityBase
    {
        public FinalizeCommunicationActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            Storage.CurrentStep = Step.FinalizingCommunication;
            // The check comes first because Disconnect does nothing on a closed interface, so the
            // step would otherwise report success.
            if (!Dali.IsConnected)
            {
                return Fail(Step.FinalizingCommunicationError, ErrorCode.DL_FINALIZECOMM_FAILED, ComponentStrings.DeviceLayer_Activity_FinalizeCommunicationActivity_Failed);
            }

            // Disconnect clears the device and reports the not-connected status to
            // ConnectionStatusChanged listeners.
            Dali.Disconnect();
            return new SuccessPurpose();
        }
    }
}
