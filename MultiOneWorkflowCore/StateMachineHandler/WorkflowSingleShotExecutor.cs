namespace StateMachineHandler
{
    using ActivitiesExecutor;

    /// <summary>
    /// WorkflowExecutor used for single shot state machine in which device goes to acquire done state.
    /// </summary>
    public class WorkflowSingleShotExecutor : WorkflowExecutor
    {
        /// <summary>
        /// Runs the single-shot workflow, which ends once acquisition is done.
        /// </summary>
        public WorkflowSingleShotExecutor(StateMachine stateMachine)
            : base(stateMachine)
        {
        }

        /// <summary>
        /// Marks execution as finished at acquire-done, the end of a completed single-shot run.
        /// </summary>
        protected override void SetExecutionDoneReason()
        {
            this.ExecutionDone = ActivitiesExecutor.ExecutionDone.AtAcquireDone;
        }
    }
}
