/*
 * Picks the state machine factory for a GUI run from the communication type, what has already been
 * executed and the device configuration mode, then forwards both build calls to it. The choice is
 * fixed in the constructor, and the readonly field is never reassigned. The branches are tested in
 * order, so the feature-file case is decided before the communication type alone is looked at.
 */
using System;
using CommLayerInterface;
using ActivitiesExecutor;
using StateMachineHandler;
using WorkflowActivities.Storage;

namespace StateMachineHandler.WorkflowGuiStateMachineFactories
{
    public class WorkflowStateMachineFactory
    {
        #region Variables

        private readonly IAbstractStateMachineFactory _currentStateMachineFactory;

        #endregion

        #region Constructor

        public WorkflowStateMachineFactory(CommType commType, ExecutionDone executionDone, WorkflowActivities.Storage.DeviceConfigurationMode deviceConfigurationMode)
        {
            // Example: Nfc after Traceability in DaliDeviceConfiguration mode gets
            // FeatureFileStateMachineFactory, not ModeAwareStateMachineFactory. The same inputs
            // with CommType.None fall through to NoCommunicationStateMachineFactory instead.
            if ((executionDone == ExecutionDone.Traceability || executionDone == ExecutionDone.DaliDeviceInit)
                && deviceConfigurationMode == WorkflowActivities.Storage.DeviceConfigurationMode.DaliDeviceConfiguration
                && commType != CommType.None)
            {
                _currentStateMachineFactory = new FeatureFileStateMachineFactory();
            }
            else if (commType == CommType.None)
            {
                _currentStateMachineFactory = new NoCommunicationStateMachineFactory();
            }
            else if (commType == CommType.Dali)
            {
                // With Dali, only DaliDeviceConfiguration mode takes DeviceConfigurationModifier;
                // any other mode gets the StateMachineHandler factory below.
                if (deviceConfigurationMode == WorkflowActivities.Storage.DeviceConfigurationMode.DaliDeviceConfiguration)
                {
                    _currentStateMachineFactory = new DeviceConfigurationModifier();
                }
                else
                {
                    // The full name selects the wired-DALI factory of the same name in
                    // StateMachineHandler; without it the name would resolve to this class itself.
                    _currentStateMachineFactory = new StateMachineHandler.WorkflowStateMachineFactory();
                }
            }
            else if (commType == CommType.Nfc)
            {
                // Nfc splits on the same mode test as Dali, choosing between
                // ModeAwareStateMachineFactory and BaseStateMachineFactory.
                if (deviceConfigurationMode == WorkflowActivities.Storage.DeviceConfigurationMode.DaliDeviceConfiguration)
                {
                    _currentStateMachineFactory = new ModeAwareStateMachineFactory();
                }
                else
                {
                    _currentStateMachineFactory = new BaseStateMachineFactory();
                }
            }
            else
            {
                // Any CommType other than None, Dali or Nfc fails here, so a new communication
                // type needs its own branch.
                throw new ArgumentOutOfRangeException("commType", Strings.UnsupportedCommunicationTypeMessage);
            }
        }

        #endregion

        #region Forwarding to the selected factory

        public StateMachine GetStateMachine(WorkflowStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings)
        {
            return _currentStateMachineFactory.GetStateMachine(workflowStorage, waitForUserInput, ignoreWarnings);
        }

        /// <summary>
        /// ModifyStateMachine goes to the same factory that built the machine, so the machine
        /// passed in is expected to be one its GetStateMachine returned.
        /// </summary>
        public void ModifyStateMachine(StateMachine stateMachine, WorkflowStorage workflowStorage, bool waitForUserInput)
        {
            _currentStateMachineFactory.ModifyStateMachine(stateMachine, workflowStorage, waitForUserInput);
        }

        #endregion
    }
}
