namespace StateMachineHandler
{
    using ActivitiesExecutor;

    /// <summary>
    /// WorkflowExecutor used for pre single shot state machine in which device goes to ready state.
    /// </summary>
    public class WorkflowPreSingleShotExecutor : WorkflowExecutor
    {
        public WorkflowPreSingleShotExecutor(StateMachine stateMachine)
            : base(stateMachine)
        {
        }

        /// <summary>
        /// Marks execution as finished at ready-to-acquire, so the caller knows the device is
        /// prepared but has not acquired.
        /// </summary>
        protected override void SetExecutionDoneReason()
        {
            this.ExecutionDone = ActivitiesExecutor.ExecutionDone.AtReadyToAcquire;
        }
    }
}
