/*
 * Produces a fresh WorkflowStorage on each call, preset for command-line use: UIP communication,
 * no file location, single-device configuration without always-identify, write-and-verify or
 * commission-all, a valid configuration with an empty error message, a Complete last exit code,
 * the workflow config file enabled and local preferences disabled.
 */
using ActivitiesInterface;
using CommLayerInterface;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace MultiOneWorkflow.Factories
{
    public class CliStorageFactory
    {
        public WorkflowStorage GetWorkflowStorage()
        {
            return new WorkflowStorage
            {
                CommunicationType = CommType.UIP,
                FileLocation = null,
                WorkflowConfiguration = new WorkflowConfiguration
                {
                    MultipleDeviceConfiguring = false,
                    IdentifyAlways = false,
                    WriteAndVerify = false,
                    IsValid = true,
                    ErrorMessage = string.Empty,
                    CommissionAll = false
                },
                LastExitCode = ExitCode.Complete,
                UseWorkflowConfigFile = true,
                UseLocalPreferences = false
            };
        }
    }
}
