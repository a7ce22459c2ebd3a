namespace ActivitiesExecutor
{
    using ActivitiesInterface;

    public abstract partial class Executor
    {
        /// <summary>
        /// Logs and traces how the current activity ended. An activity that ends after a shutdown
        /// or restart request counts as terminated; a purpose the executor does not know is left
        /// for ImplementationDone to reject.
        /// </summary>
        private void LogActivityEnded(object purpose)
        {
            LoggingPurpose loggingPurpose;

            if (_terminating)
            {
                loggingPurpose = LoggingPurpose.ActivityTerminated;
            }
            else if (purpose is SuccessPurpose || purpose is BatchSuccessPurpose)
            {
                loggingPurpose = LoggingPurpose.ActivityEndedWithSuccess;
            }
            else if (purpose is FailurePurpose)
            {
                loggingPurpose = LoggingPurpose.ActivityEndedWithFailure;
            }
            else if (purpose is SkipPurpose)
            {
                loggingPurpose = LoggingPurpose.ActivityEndedWithSkip;
            }
            else if (purpose is RetryPurpose)
            {
                loggingPurpose = LoggingPurpose.ActivityEndedWithRetry;
            }
            else if (purpose is CancelPurpose)
            {
                loggingPurpose = LoggingPurpose.ActivityEndedWithCancel;
            }
            else
            {
                return;
            }

            LogMessage(loggingPurpose,
                       string.Format(Strings.ActivityEndedMessage,
                                     CurrentActivity.Name,
                                     _currentActivityMetaData.ActivityId,
                                     loggingPurpose),
                       LoggableEventArgs.Levels.Information);
        }
    }
}
