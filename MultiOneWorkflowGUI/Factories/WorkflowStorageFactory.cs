/*
 * Creates a workflow storage with fixed defaults: DALI communication, no file location, a batch
 * size of zero, an Ok last exit code and the device flagged as connected.
 */
using ActivitiesInterface;
using CommLayer;
using CommLayerInterface;

namespace MultiOneWorkflowGUI.Factories
{
    public class WorkflowStorageFactory
    {
        public WorkflowActivities.Storage.WorkflowStorage GetWorkflowStorage()
        {
            WorkflowActivities.Storage.WorkflowStorage storage = new WorkflowActivities.Storage.WorkflowStorage();
            storage.BatchSize = 0;

            storage.CommunicationType = CommLayerInterface.CommType.Dali;
            storage.FileLocation = null;

            // The configuration starts out invalid with an empty error message. Multiple-device
            // configuring, identify-always, write-and-verify and commission-all are switched on.
            storage.WorkflowConfiguration = new WorkflowDataHandler.WorkflowConfiguration()
            {
                MultipleDeviceConfiguring = true,
                IdentifyAlways = true,
                WriteAndVerify = true,
                IsValid = false,
                ErrorMessage = string.Empty,
                CommissionAll = true,
            };


            storage.LastExitCode = ExitCode.Ok;
            storage.DeviceConnected = true;

            return storage;
        }
    }
}
