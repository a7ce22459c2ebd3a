using System.Globalization;
using System.Linq;
using ActivitiesInterface;
using WorkflowActivities;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace Scheduler.Activity
{
    /// <summary>
    /// Checks that each frame of the loaded schedule is one IEC 62386-102 knows: addressed to a
    /// short address (0x00-0x7F), a group (0x80-0x9F) or all gear (0xFC-0xFF), or a special
    /// command (the odd address bytes 0xA1-0xC9).
    /// </summary>
    public class CheckSchedulerActivity : ActivityBase
    {
        public CheckSchedulerActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            Storage.CurrentStep = Step.CheckValues;
            var unknown = Storage.Schedule?.FirstOrDefault(command => !IsKnown(command.AddressByte));
            if (unknown != null)
            {
                var message = string.Format(CultureInfo.InvariantCulture, "Line {0} of the schedule file is a command DALI does not know: {1}", unknown.LineNumber, unknown.Line);
                return Fail(Step.ScheduleFileError, message, message, ExitCode.ScheduleParsingError);
            }

            return new SuccessPurpose();
        }

        private static bool IsKnown(byte address)
        {
            return address <= 0x9F || address >= 0xFC || (address >= 0xA1 && address <= 0xC9 && address % 2 == 1);
        }
    }
}
