/*
 * Builds the executor that runs a workflow from the storage's communication type, configuration
 * mode and the requested completion behaviour. A state machine is created from the storage and
 * then adjusted by the same factory. The storage's profile is reset to auto-detect. One executor
 * class is then chosen: the startup flag wins over the mode, and otherwise the configuration mode
 * and ExecutionDone pick it.
 */
using System;

using ActivitiesExecutor;
using ActivitiesInterface;
using CommLayerInterface;
using FeaturesHandler.Activity;
using StateMachineHandler;
using StateMachineHandler.WorkflowGuiStateMachineFactories;
using WorkflowActivities.Storage;

namespace MultiOneWorkflowGUI.Factories
{
    public class WorkflowExecutorFactory : IAbstractExecutorFactory
    {
        public WorkflowExecutor GetExecutor(WorkflowStorage workflowStorage, bool startup = false, ExecutionDone executionDone = ExecutionDone.SingleShotNoExit)
        {
            var machineFactory = new WorkflowStateMachineFactory(workflowStorage.CommunicationType, executionDone, workflowStorage.ConfigurationMode);
            var machine = machineFactory.GetStateMachine(workflowStorage, false, true);
            machineFactory.ModifyStateMachine(machine, workflowStorage, false);

            // This runs on every path, including startup, and only after the machine has been
            // built from the storage.
            workflowStorage.ApplicationProfile = WorkflowProfile.AutoDetect;

            if (startup)
            {
                return new WorkflowInitializeExecutor(machine);
            }

            switch (workflowStorage.ConfigurationMode)
            {
                case DeviceConfigurationMode.Normal:
                    return new WorkflowExecutor(machine);

                case DeviceConfigurationMode.SingleShot:
                    // SingleShotExit and SingleShotNoExit both give the pre-single-shot executor;
                    // any other ExecutionDone value gives the plain single-shot executor.
                    return executionDone == ExecutionDone.SingleShotExit || executionDone == ExecutionDone.SingleShotNoExit
                        ? new WorkflowPreSingleShotExecutor(machine)
                        : new WorkflowSingleShotExecutor(machine);

                default:
                    // Reached only when startup is false, because the startup path returns before
                    // the mode is checked.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
