/*
 * Opens the DALI interface using the interface and port chosen in storage. A failed connect ends
 * the step with the system-error step and the initialize-communication error; a successful one is
 * logged with both values.
 */
using ActivitiesInterface;
using Languages.Resources;
using WorkflowActivities;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace DevLayer.Activity
{
    /// <summary>
    /// Opens the DALI interface on the selected port.
    /// </summary>
    public class InitializeCommunicationActivity : ActivityBase
    {
        public InitializeCommunicationActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            Storage.CurrentStep = Step.InitializingCommunication;
            if (!Dali.Connect(Storage.SelectedInterface, Storage.SelectedPort))
            {
                return Fail(Step.SystemError, ErrorCode.DL_E_INITIALIZE_COMM, ComponentStrings.DeviceLayer_Activity_InitializeCommunicationActivity_Failure);
            }

            // Records which interface and port were actually used, so connection problems can be
            // traced.
            Log("Interface " + Storage.SelectedInterface + " opened on " + Storage.SelectedPort + ".");
            return new SuccessPurpose();
        }
    }
}
