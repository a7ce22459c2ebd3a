namespace ActivitiesExecutor
{
    /// <summary>
    /// Why an executor finished, reported in ExecutorDoneEventArgs. None is the value of an
    /// executor whose reason nobody set (the plain WorkflowExecutor).
    /// </summary>
    public enum ExecutionDone
    {
        None,
        Stop,
        Restart,
        AtDeviceIdle,
        AtReadyToAcquire,
        AtAcquireDone,
        Traceability,
        DaliDeviceInit,
        SingleShotExit,
        SingleShotNoExit
    }
}
