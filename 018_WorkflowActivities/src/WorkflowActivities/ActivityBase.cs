using System;
using System.Globalization;
using ActivitiesInterface;
using CommLayerInterface;
using DaliCommunicationModule;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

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

        /// <summary>
        /// The handler of the DALI interface the run uses.
        /// </summary>
        protected DaliCommHandler Dali => (DaliCommHandler)Storage.CommunicationManager.GetCommunicationHandler(CommType.Dali);

        protected void Log(string message, LoggableEventArgs.Levels level = LoggableEventArgs.Levels.Info, LoggableEventArgs.Type logType = LoggableEventArgs.Type.LogNormal)
        {
            LoggableEvent?.Invoke(this, new LoggableEventArgs(message, DateTime.Now, level, logType));
        }

        /// <summary>
        /// Ends the activity on an error: the desktop program shows the error step with the error
        /// code's text, the command line logs the text and ends with an error.
        /// </summary>
        protected object Fail(Step errorStep, ErrorCode errorCode, string text)
        {
            Storage.GuiMessage = ((int)errorCode).ToString(CultureInfo.InvariantCulture);
            Storage.LastExitCode = ExitCode.Error;
            Storage.CurrentStep = errorStep;
            Log(Languages.Languages.PrefixWithErrorNumber(text), LoggableEventArgs.Levels.Error);
            return new FailurePurpose();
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
