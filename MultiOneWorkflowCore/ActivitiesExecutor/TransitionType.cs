namespace ActivitiesExecutor
{
    /// <summary>
    /// The outcome a transition is taken on. Names that other factories give the same outcome
    /// are aliases of one value, so a transition set under one name is found under the other.
    /// </summary>
    public enum TransitionType
    {
        Success,
        BatchSuccess,
        Failure,
        Skip,
        Retry,
        Cancel,
        IsTransitionTimeout,

        OnSuccess = Success,
        Fail = Failure,
        IsTransitionTrue = Success,
        IsTransitionFalse = Failure,
        IsTransitionRetry = Retry,
        IsTransitionCancel = Cancel
    }
}
