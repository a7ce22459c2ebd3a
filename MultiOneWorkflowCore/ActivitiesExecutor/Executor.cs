/*
 * Runs a state machine of activities one at a time, each on its own STA thread, following the
 * machine's transitions until a final activity ends. StartActivity hooks the current activity's
 * Done and LoggableEvent, logs and traces the start, then launches the thread. When the activity
 * reports Done, ImplementationDone unhooks it and logs the end. It then picks the next activity
 * from the outcome's purpose, goes to the shutdown activity if termination was requested, or
 * finishes. Shutdown and Restart only set the outcome and ask the running activity to terminate,
 * so the switch happens when that activity reports back. Finishing clears the current activity and
 * raises Done with the ExecutionDone value.
 */
using System;
using System.Threading;
using System.Globalization;
using ActivitiesInterface;

namespace ActivitiesExecutor
{
    /// <summary>
    /// Carries the outcome the executor held when it finished, handed to every Done subscriber.
    /// </summary>
    public class ExecutorDoneEventArgs : EventArgs
    {
        public ExecutorDoneEventArgs(ExecutionDone reason)
        {
            ExectionDoneReason = reason;
        }
        public ExecutionDone ExectionDoneReason
        {
            get;
            private set;
        }
    }

    public abstract partial class Executor
    {
        private readonly StateMachine _stateMachine;
        private readonly ActivityTraceBuilder _activityTraceBuilder;
        /// <summary>
        /// Set when Shutdown or Restart asks the running activity to end, so that its Done leads to
        /// the shutdown activity instead of a transition; only Start, after a finished run, clears
        /// it again.
        /// </summary>
        private bool _terminating;
        /// <summary>
        /// The activity being run, or null once the run has finished, which is how Start tells a
        /// fresh run from a resumed one.
        /// </summary>
        private ActivityMetaData _currentActivityMetaData;
        /// <summary>
        /// Backing delegates for the two public events, updated without locks by the accessors
        /// below.
        /// </summary>
        private EventHandler<ExecutorDoneEventArgs> _implementationDone;
        private EventHandler<LoggableEventArgs> _loggableEvent;

        /// <summary>
        /// Selects which trace record LogMessage writes next to the logged message.
        /// </summary>
        private enum LoggingPurpose
        {
            ActivityStarted,
            ActivityEndedWithSuccess,
            ActivityEndedWithFailure,
            ActivityEndedWithSkip,
            ActivityEndedWithRetry,
            ActivityEndedWithCancel,
            ActivityTerminated
        }

        /// <summary>
        /// Lets a derived executor set ExecutionDone when a final activity ends on its own; it is
        /// not called when Shutdown or Restart already chose Stop or Restart.
        /// </summary>
        protected abstract void SetExecutionDoneReason();

        /// <summary>
        /// Throws ArgumentException when the machine has no start activity, so a constructed
        /// executor always has an activity to run.
        /// </summary>
        protected Executor(StateMachine machineToExecute)
        {
            if (machineToExecute.StartActivity == null)
            {
                throw new ArgumentException(Strings.NoStartActivityMessage);
            }

            _stateMachine = machineToExecute;
            _terminating = false;
            _currentActivityMetaData = _stateMachine.StartActivity;
            _activityTraceBuilder = new ActivityTraceBuilder();
        }

        public event EventHandler<ExecutorDoneEventArgs> Done
        {
            // Subscribes without locking: a combined delegate is built from a snapshot and swapped
            // in only if the field still holds that snapshot; if another thread changed it in
            // between, the loop retries with the new value so no handler is lost.
            add
            {
                EventHandler<ExecutorDoneEventArgs> original, comparand;

                do
                {
                    original = _implementationDone;

                    comparand = (EventHandler<ExecutorDoneEventArgs>)
                                Delegate.Combine(original, value);
                } while (Interlocked.CompareExchange(
                            ref _implementationDone, comparand, original) != original);
            }

            // Same compare-and-swap loop as add, using Delegate.Remove; removing a handler that is
            // not subscribed leaves the list as it was.
            remove
            {
                EventHandler<ExecutorDoneEventArgs> original, comparand;

                do
                {
                    original = _implementationDone;

                    comparand = (EventHandler<ExecutorDoneEventArgs>)
                                Delegate.Remove(original, value);

                } while (Interlocked.CompareExchange(
                            ref _implementationDone, comparand, original) != original);
            }
        }

        public event EventHandler<LoggableEventArgs> LoggableEvent
        {
            // Same retrying compare-and-swap pattern as the Done accessors, applied to the log
            // event.
            add
            {
                EventHandler<LoggableEventArgs> original, comparand;

                do
                {
                    original = _loggableEvent;

                    comparand = (EventHandler<LoggableEventArgs>)
                                Delegate.Combine(original, value);

                } while (Interlocked.CompareExchange(
                            ref _loggableEvent, comparand, original) != original);
            }

            remove
            {
                EventHandler<LoggableEventArgs> original, comparand;

                do
                {
                    original = _loggableEvent;

                    comparand = (EventHandler<LoggableEventArgs>)
                                Delegate.Remove(original, value);

                } while (Interlocked.CompareExchange(
                            ref _loggableEvent, comparand, original) != original);
            }
        }

        /// <summary>
        /// The start and end lines of the current run, oldest first, joined with newlines; a clip
        /// marker leads when older lines were dropped.
        /// </summary>
        public string ActivityTrace
        {
            get 
            {
                return string.Join(Environment.NewLine,
                                    _activityTraceBuilder.TraceLines);
            }
        }

        /// <summary>
        /// Outcome reported with Done: reset to None on a fresh Start, set to Stop or Restart by
        /// Shutdown and Restart, otherwise left to SetExecutionDoneReason.
        /// </summary>
        protected ExecutionDone ExecutionDone
        {
            get;
            set;
        }

        /// <summary>
        /// Null after FinishExecutor, since that clears the metadata.
        /// </summary>
        protected IActivity CurrentActivity
        {
            get
            {
                if (_currentActivityMetaData == null)
                {
                    return null;
                }

                return _currentActivityMetaData.Activity;
            }
        }

        public void Start()
        {
            // Cleared on every Start, so ActivityTrace covers only this run.
            _activityTraceBuilder.Reset();

            // A finished run leaves no current activity, so a new run begins again at the start
            // activity with the flags as they were after construction.
            if (_currentActivityMetaData == null)
            {
                _currentActivityMetaData = _stateMachine.StartActivity;
                _terminating = false;
                ExecutionDone = ExecutionDone.None;
            }

            StartActivity();
        }

        /// <summary>
        /// Does not stop anything directly: the run ends later, through the shutdown activity, when
        /// the running activity raises Done; with no current activity only ExecutionDone changes.
        /// </summary>
        public void Shutdown()
        {
            ExecutionDone = ExecutionDone.Stop;
            
            TerminateActivity();
        }

        /// <summary>
        /// Works like Shutdown, but leaves Restart as the outcome passed to Done.
        /// </summary>
        public void Restart()
        {
            ExecutionDone = ExecutionDone.Restart;

            TerminateActivity();
        }

        /// <summary>
        /// Raises LoggableEvent with a message stamped with the local time; does nothing when no
        /// handler is subscribed.
        /// </summary>
        protected void InvokeLoggableEvent(string message, LoggableEventArgs.Levels level)
        {
            if (_loggableEvent != null)
            {
                var e = new LoggableEventArgs(message, DateTime.Now, level);
                _loggableEvent(this, e);
            }
        }

        /// <summary>
        /// Hooks the events before the thread starts, so a Done raised at once is not missed; the
        /// thread takes the machine's culture, or the invariant culture when none is set.
        /// </summary>
        private void StartActivity()
        {
            var activity = CurrentActivity;

            HookToActivityEvents(activity);

            LogMessage(LoggingPurpose.ActivityStarted,
                       string.Format(Strings.ActivityStartedMessage,
                                     CurrentActivity.Name,
                                     _currentActivityMetaData.ActivityId),
                       LoggableEventArgs.Levels.Information);

            // Run executes on this new thread, so Start and each transition return without waiting
            // for the activity.
            var activityThread = new Thread(ActivityImplementationThread) { Name = CurrentActivity.Name };

            activityThread.CurrentCulture = _stateMachine.CurrentCultureInfo ?? CultureInfo.InvariantCulture;
            activityThread.CurrentUICulture = _stateMachine.CurrentCultureInfo ?? CultureInfo.InvariantCulture;

            activityThread.SetApartmentState(ApartmentState.STA);
            activityThread.Start();
        }

        /// <summary>
        /// The flag is set before Terminate is called so that ImplementationDone already sees it,
        /// even if the activity reports Done from inside Terminate.
        /// </summary>
        private void TerminateActivity()
        {
            var activity = CurrentActivity;

            if (activity != null)
            {
                _terminating = true;
                CurrentActivity.Terminate();
            }
        }

        /// <summary>
        /// Runs on whichever thread the activity raises Done from, and starts the next activity's
        /// thread from there. Unhooking first keeps an activity that is started again from calling
        /// this twice. The end is logged before any transition because LogMessage records the id of
        /// the current metadata.
        /// </summary>
        private void ImplementationDone(object sender, StateEventArgs activityState)
        {
            var activity = CurrentActivity;

            UnhookFromActivityEvents(activity);

            var purpose = activityState.Purpose;

            LogActivityEnded(purpose);

            // A final activity ends the run whatever its purpose, and a Stop or Restart requested
            // earlier is kept rather than overwritten.
            if (_currentActivityMetaData.IsFinalActivity)
            {
                if (ExecutionDone != ExecutionDone.Stop && ExecutionDone != ExecutionDone.Restart)
                {
                    SetExecutionDoneReason();
                }

                FinishExecutor();
            }
            else
            {
                // Once termination was requested the purpose is ignored; for example, a Failure
                // after Shutdown still leads to the shutdown activity.
                if (_terminating)
                {
                    GoToShutdownActivity();
                }
                else
                {
                    // Each purpose class maps to the transition type of the same name; any other
                    // purpose throws InvalidOperationException on the thread that raised Done.
                    if (purpose is SuccessPurpose)
                    {
                        GoToNextActivity(TransitionType.Success);
                    }
                    else if (purpose is BatchSuccessPurpose)
                    {
                        GoToNextActivity(TransitionType.BatchSuccess);
                    }
                    else if (purpose is FailurePurpose)
                    {
                        GoToNextActivity(TransitionType.Failure);
                    }
                    else if (purpose is SkipPurpose)
                    {
                        GoToNextActivity(TransitionType.Skip);
                    }
                    else if (purpose is RetryPurpose)
                    {
                        GoToNextActivity(TransitionType.Retry);
                    }
                    else if (purpose is CancelPurpose)
                    {
                        GoToNextActivity(TransitionType.Cancel);
                    }
                    else
                    {
                        throw new InvalidOperationException(string.Format(Strings.UnknownPurposeMessage, purpose));
                    }
                }
            }
        }

        /// <summary>
        /// The ended activity is captured before the lookup so the error can name it; an
        /// ArgumentException from the machine is rethrown as InvalidOperationException carrying the
        /// transition type.
        /// </summary>
        private void GoToNextActivity(TransitionType type)
        {
            var activity = CurrentActivity;

            try
            {
                _currentActivityMetaData = _stateMachine.GetNextActivity(_currentActivityMetaData.ActivityId, type);
            }
            catch (ArgumentException)
            {
                throw new InvalidOperationException(string.Format(Strings.NoTransitionForTypeMessage, type, activity.Name));
            }

            StartActivity();
        }

        /// <summary>
        /// Runs the machine's shutdown activity if it has one, otherwise ends the run straight
        /// away.
        /// </summary>
        private void GoToShutdownActivity()
        {
            var shutdownActivity = _stateMachine.ShutdownActivity;

            if (shutdownActivity != null)
            {
                _currentActivityMetaData = shutdownActivity;
                StartActivity();
            }
            else
            {
                FinishExecutor();
            }
        }

        /// <summary>
        /// Thread body: runs whatever activity is current when the thread starts.
        /// </summary>
        private void ActivityImplementationThread()
        {
            CurrentActivity.Run();
        }

        private void OnActivityLoggableEvent(object sender, LoggableEventArgs e)
        {
            OnImplementationLogableEvent(e);
        }

        /// <summary>
        /// Forwards an activity's log event with the executor as sender; the handler is copied to a
        /// local so an unsubscribe between the check and the call cannot leave it null.
        /// </summary>
        private void OnImplementationLogableEvent(LoggableEventArgs e)
        {
            EventHandler<LoggableEventArgs> handler = _loggableEvent;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void UnhookFromActivityEvents(IActivity activity)
        {
            activity.Done -= ImplementationDone;
            activity.LoggableEvent -= OnActivityLoggableEvent;
        }

        private void HookToActivityEvents(IActivity activity)
        {
            activity.Done += ImplementationDone;
            activity.LoggableEvent += OnActivityLoggableEvent;
        }

        /// <summary>
        /// Method that indicates that the executor is done with its activities
        /// </summary>
        private void FinishExecutor()
        {
            // Clearing the metadata marks the run finished: the next Start begins again at the
            // start activity, and TerminateActivity has nothing to end.
            _currentActivityMetaData = null;

            OnExecutorDone();
        }

        /// <summary>
        /// Raise the Done event to allow the outer world knowing that executor
        /// is done with all its activities
        /// </summary>
        private void OnExecutorDone()
        {
            // Copied to a local before the null check, for the same reason as in
            // OnImplementationLogableEvent.
            EventHandler<ExecutorDoneEventArgs> handler = _implementationDone;

            if (handler != null)
            {
                handler(this, new ExecutorDoneEventArgs(ExecutionDone));
            }
        }

        /// <summary>
        /// Raises the log event first, then appends the matching trace line. The line uses the
        /// current metadata's id, so this must run before _currentActivityMetaData moves on. A
        /// purpose without a case throws ArgumentException.
        /// </summary>
        private void LogMessage(LoggingPurpose loggingPurpose, string message, LoggableEventArgs.Levels level)
        {
            InvokeLoggableEvent(message, level);

            switch (loggingPurpose)
            {
                case LoggingPurpose.ActivityStarted:
                        _activityTraceBuilder.RecordActivityStarted(CurrentActivity, _currentActivityMetaData.ActivityId);
                        break;

                case LoggingPurpose.ActivityEndedWithSuccess:
                        _activityTraceBuilder.RecordActivityResult(CurrentActivity, ActivityTraceBuilder.ActivityResult.Success, _currentActivityMetaData.ActivityId);
                        break;

                case LoggingPurpose.ActivityEndedWithFailure:
                        _activityTraceBuilder.RecordActivityResult(CurrentActivity, ActivityTraceBuilder.ActivityResult.Failure, _currentActivityMetaData.ActivityId);
                        break;

                case LoggingPurpose.ActivityEndedWithCancel:
                    _activityTraceBuilder.RecordActivityResult(CurrentActivity, ActivityTraceBuilder.ActivityResult.Cancel, _currentActivityMetaData.ActivityId);
                    break;

                case LoggingPurpose.ActivityEndedWithSkip:
                    _activityTraceBuilder.RecordActivityResult(CurrentActivity, ActivityTraceBuilder.ActivityResult.Skip, _currentActivityMetaData.ActivityId);
                    break;

                case LoggingPurpose.ActivityEndedWithRetry:
                    _activityTraceBuilder.RecordActivityResult(CurrentActivity, ActivityTraceBuilder.ActivityResult.Retry, _currentActivityMetaData.ActivityId);
                    break;

                case LoggingPurpose.ActivityTerminated:
                        _activityTraceBuilder.RecordActivityResult(CurrentActivity, ActivityTraceBuilder.ActivityResult.Terminated, _currentActivityMetaData.ActivityId);
                        break;

                default:
                        throw new ArgumentException(Strings.UnknownLoggingPurposeMessage);
            }
        }
    }
    
}
