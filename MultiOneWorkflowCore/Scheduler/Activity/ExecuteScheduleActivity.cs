using System.Globalization;
using ActivitiesInterface;
using DaliCommunicationModule;
using WorkflowActivities;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace Scheduler.Activity
{
    /// <summary>
    /// Sends the frames of the schedule to the DALI bus, in order, and reports each with the
    /// answer it got: on the console too when the schedule output is asked for, else in the log
    /// file only.
    /// </summary>
    public class ExecuteScheduleActivity : ActivityBase
    {
        public ExecuteScheduleActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            Storage.CurrentStep = Step.RunSchedule;
            if (!Dali.IsConnected)
            {
                var message = "The schedule cannot run: the DALI interface is not open.";
                return Fail(Step.ErrorWhileExecutingSchedule, message, message);
            }

            var output = Storage.ScheduleOutputEnabled ? LoggableEventArgs.Type.LogAlways : LoggableEventArgs.Type.LogFile;
            foreach (var command in Storage.Schedule ?? new System.Collections.Generic.List<ScheduleCommand>())
            {
                var answer = Dali.Send(command.Frame, command.SendTwice);
                Log(string.Format(CultureInfo.InvariantCulture, "{0}: {1}", command.Line, answer.Kind == DaliAnswerKind.Answer ? answer.Value.ToString(CultureInfo.InvariantCulture) : answer.Kind.ToString()), LoggableEventArgs.Levels.Info, output);
            }

            return new SuccessPurpose();
        }
    }
}
