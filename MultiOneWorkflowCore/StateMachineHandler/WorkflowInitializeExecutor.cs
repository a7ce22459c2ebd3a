namespace StateMachineHandler
{
    using ActivitiesExecutor;

    /// <summary>
    /// WorkflowExecutor used for initialization state machine in which device goes to idle state.
    /// </summary>
    public class WorkflowInitializeExecutor : WorkflowExecutor
    {
        public WorkflowInitializeExecutor(StateMachine stateMachine)
            : base(stateMachine)
        {
        }

        /// <summary>
        /// Marks execution as finished at device idle, the stopping point of the initialization
        /// workflow.
        /// </summary>
        protected override void SetExecutionDoneReason()
        {
            this.ExecutionDone = ActivitiesExecutor.ExecutionDone.AtDeviceIdle;
        }
    }
}
