/*
 * Picks, once at construction, which state machine factory serves a command-line run, then
 * forwards both build calls to it. IdentifyOnly takes precedence over the communication type.
 * Otherwise Dali picks SchedulerStateMachineFactory when a scheduler file location is given and
 * DaliCliStateMachineFactory when it is null or empty, and Nfc picks
 * EcoFactorylinkStateMachineFactory.
 */
using System.ComponentModel;
using CommLayerInterface;
using ActivitiesExecutor;
using StateMachineHandler;
using WorkflowActivities.Storage;

namespace StateMachineHandler.WorkflowCliStateMachineFactories
{
    public class CliStateMachineFactory
    {
        #region Variables

        private readonly IAbstractStateMachineFactory _currentStateMachineFactory;

        #endregion

        #region Constructor

        public CliStateMachineFactory(WorkflowStorage workflowStorage)
        {
            // Example: IdentifyOnly with CommType.Nfc still gets the identification factory; the
            // communication type is never checked on this path, so even an unsupported type does
            // not throw.
            if (workflowStorage.IdentifyOnly)
            {
                _currentStateMachineFactory = new DeviceIdentificationStateMachineFactory();
                return;
            }

            switch (workflowStorage.CommunicationType)
            {
                case CommType.Dali:
                    if (string.IsNullOrEmpty(workflowStorage.SchedulerFileLocation))
                    {
                        _currentStateMachineFactory = new DaliCliStateMachineFactory();
                    }
                    else
                    {
                        _currentStateMachineFactory = new SchedulerStateMachineFactory();
                    }
                    break;
                case CommType.Nfc:
                    _currentStateMachineFactory = new EcoFactorylinkStateMachineFactory();
                    break;
                default:
                    // Communication types other than Dali and Nfc, None included, are rejected
                    // for command-line use.
                    throw new InvalidEnumArgumentException(Strings.UnsupportedCommunicationTypeMessage, (int)(workflowStorage.CommunicationType), typeof(CommType));
            }
        }

        #endregion

        #region Forwarding to the selected factory

        /// <summary>
        /// The storage passed here only feeds the chosen factory; the choice itself was made from
        /// the storage given to the constructor.
        /// </summary>
        public StateMachine GetStateMachine(WorkflowStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings)
        {
            return _currentStateMachineFactory.GetStateMachine(workflowStorage, waitForUserInput, ignoreWarnings);
        }

        public void ModifyStateMachine(StateMachine stateMachine, WorkflowStorage workflowStorage, bool waitForUserInput)
        {
            _currentStateMachineFactory.ModifyStateMachine(stateMachine, workflowStorage, waitForUserInput);
        }

        #endregion
    }
}
