namespace ActivitiesInterface
{
    // The outcomes an activity reports in StateEventArgs.Purpose; the executor follows the
    // transition of the same name.

    public class SuccessPurpose
    {
    }

    /// <summary>
    /// Reported when the last device of a batch is done.
    /// </summary>
    public class BatchSuccessPurpose
    {
    }

    public class FailurePurpose
    {
    }

    public class SkipPurpose
    {
    }

    public class RetryPurpose
    {
    }

    public class CancelPurpose
    {
    }
}
