using System;
using ActivitiesInterface;
using WorkflowActivities.Storage;

namespace WorkflowActivities
{
    /// <summary>
    /// What every activity shares: the storage of the run, its Done and LoggableEvent events, and
    /// Terminate. Run calls Execute on the executor's thread and reports the purpose it returns.
    /// </summary>
    public abstract class ActivityBase : IActivity
    {
        protected ActivityBase(WorkflowStorage storage, bool waitForUserInput)
        {
            Storage = storage;
            WaitForUserInput = waitForUserInput;
        }

        public event EventHandler<StateEventArgs> Done;

        public event EventHandler<LoggableEventArgs> LoggableEvent;

        public string Name => GetType().Name;

        protected WorkflowStorage Storage { get; }

        protected bool WaitForUserInput { get; }

        protected volatile bool Terminated;

        public void Run()
        {
            Terminated = false;
            var purpose = Execute();
            Done?.Invoke(this, new StateEventArgs(purpose));
        }

        public void Terminate()
        {
            Terminated = true;
        }

        /// <summary>
        /// Does the activity's work and returns its purpose (SuccessPurpose, FailurePurpose, ...).
        /// </summary>
        protected abstract object Execute();

        protected void Log(string message, LoggableEventArgs.Levels level = LoggableEventArgs.Levels.Info)
        {
            LoggableEvent?.Invoke(this, new LoggableEventArgs(message, DateTime.Now, level));
        }

        /// <summary>
        /// The end of an activity whose behaviour is not written yet: it says what it lacks and
        /// fails the run.
        /// </summary>
        protected object Lacks(string what)
        {
            Log(Name + " cannot run: " + what + " is not available yet.", LoggableEventArgs.Levels.Error);
            Storage.LastExitCode = ExitCode.Error;
            return new FailurePurpose();
        }
    }
}
