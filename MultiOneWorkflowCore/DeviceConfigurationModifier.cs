/*
 * Tailors a workflow state machine to the device configuration held in workflow storage. After the
 * base factory's own changes, it acts only in full configuration mode. For one configuration type
 * it removes a set of activities and rewires the remaining ones into a shorter chain. For the
 * conventional line type it removes one activity and redirects three transitions. Any other mode
 * or type leaves the machine as the base left it.
 */
using ActivitiesExecutor;
using FeaturesHandler.Activity;
using StateMachineHandler;
using WorkflowActivities.Storage;

internal class DeviceConfigurationModifier : WorkflowStateMachineFactory
{
    /// <summary>
    /// This is the same string-table entry that both branches below use as the destination of their
    /// last true transition.
    /// </summary>
    protected override string CancelTarget => StringTable.at(5060);

    public override void ModifyStateMachine(StateMachine stateMachine, WorkflowStorage workflowStorage, bool waitForUserInput)
    {
        // Runs first so that the removals and rewiring below apply to the machine as the base has
        // already shaped it.
        base.ModifyStateMachine(stateMachine, workflowStorage, waitForUserInput);

        if (workflowStorage.ConfigurationMode == DeviceConfigurationMode.Full)
        {
            switch (workflowStorage.ConfigurationType)
            {
                // Removes fifteen activities, then redirects transitions of the remaining
                // activities to new destinations.
                case DeviceConfigurationType.COnlyNoBsFlow:
                {
                    stateMachine.RemoveActivity(StringTable.at(5071));
                    stateMachine.RemoveActivity(StringTable.at(5119));
                    stateMachine.RemoveActivity(StringTable.at(4493));
                    stateMachine.RemoveActivity(StringTable.at(4858));
                    stateMachine.RemoveActivity(StringTable.at(4625));
                    stateMachine.RemoveActivity(StringTable.at(4709));
                    stateMachine.RemoveActivity(StringTable.at(4732));
                    stateMachine.RemoveActivity(StringTable.at(4761));
                    stateMachine.RemoveActivity(StringTable.at(4776));
                    stateMachine.RemoveActivity(StringTable.at(4524));
                    stateMachine.RemoveActivity(StringTable.at(4540));
                    stateMachine.RemoveActivity(StringTable.at(4935));
                    stateMachine.RemoveActivity(StringTable.at(4956));
                    stateMachine.RemoveActivity(StringTable.at(4658));
                    stateMachine.RemoveActivity(StringTable.at(4702));
                    stateMachine.ModifyTransition(StringTable.at(5101), TransitionType.IsTransitionTrue, StringTable.at(4855));
                    stateMachine.ModifyTransition(StringTable.at(4892), TransitionType.IsTransitionTrue, StringTable.at(4910));
                    stateMachine.ModifyTransition(StringTable.at(4970), TransitionType.IsTransitionTrue, StringTable.at(4806));
                    stateMachine.ModifyTransition(StringTable.at(4970), TransitionType.IsTransitionFalse, StringTable.at(4816));
                    // This activity has five outcomes set explicitly; the cancel outcome goes to
                    // the cancel target and the retry outcome loops back to itself.
                    stateMachine.ModifyTransition(StringTable.at(4970), TransitionType.IsTransitionTimeout, StringTable.at(4510));
                    stateMachine.ModifyTransition(StringTable.at(4970), TransitionType.IsTransitionCancel, StringTable.at(5060));
                    stateMachine.ModifyTransition(StringTable.at(4970), TransitionType.IsTransitionRetry, StringTable.at(4970));
                    stateMachine.ModifyTransition(StringTable.at(4986), TransitionType.IsTransitionTrue, StringTable.at(4970));
                    stateMachine.ModifyTransition(StringTable.at(4806), TransitionType.IsTransitionTrue, StringTable.at(4654));
                    stateMachine.ModifyTransition(StringTable.at(4806), TransitionType.IsTransitionFalse, StringTable.at(4816));
                    // A retry here does not repeat in place. It goes to a separate activity whose
                    // true transition leads back to the preceding activity, which then leads here
                    // again on true.
                    stateMachine.ModifyTransition(StringTable.at(4806), TransitionType.IsTransitionRetry, StringTable.at(4986));
                    stateMachine.ModifyTransition(StringTable.at(4654), TransitionType.IsTransitionTrue, StringTable.at(5078));
                    stateMachine.ModifyTransition(StringTable.at(4654), TransitionType.IsTransitionFalse, StringTable.at(4816));
                    stateMachine.ModifyTransition(StringTable.at(4654), TransitionType.IsTransitionRetry, StringTable.at(4654));
                    stateMachine.ModifyTransition(StringTable.at(5078), TransitionType.IsTransitionTrue, StringTable.at(5060));
                    break;
                }
                // Keeps every activity but one. The true transition that the branch above
                // redirects elsewhere goes here to an activity that the branch above removes.
                case DeviceConfigurationType.ConventionalLine:
                {
                    stateMachine.RemoveActivity(StringTable.at(5071));
                    stateMachine.ModifyTransition(StringTable.at(5101), TransitionType.IsTransitionTrue, StringTable.at(5119));
                    stateMachine.ModifyTransition(StringTable.at(4892), TransitionType.IsTransitionTrue, StringTable.at(4910));
                    stateMachine.ModifyTransition(StringTable.at(5078), TransitionType.IsTransitionTrue, StringTable.at(5060));
                    break;
                }
            }
        }
    }
}
