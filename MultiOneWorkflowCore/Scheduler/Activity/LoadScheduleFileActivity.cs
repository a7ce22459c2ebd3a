using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using ActivitiesInterface;
using WorkflowActivities;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace Scheduler.Activity
{
    /// <summary>
    /// Reads the schedule file the storage names (the schedule, else the single-shot schedule):
    /// one DALI frame a line (see ScheduleCommand); blank lines and lines starting with '#' are
    /// skipped. Without a schedule file there is nothing to load.
    /// </summary>
    public class LoadScheduleFileActivity : ActivityBase
    {
        public LoadScheduleFileActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            Storage.CurrentStep = Step.LoadScheduleFile;
            Storage.Schedule = null;
            var file = string.IsNullOrEmpty(Storage.SchedulerFileLocation) ? Storage.SingleShotSchedulerFileLocation : Storage.SchedulerFileLocation;
            if (string.IsNullOrEmpty(file))
            {
                return new SuccessPurpose();
            }

            string[] lines;
            try
            {
                lines = File.ReadAllLines(file);
            }
            catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException)
            {
                return Fail(Step.ScheduleFileError, exception.Message, "The schedule file cannot be read: " + exception.Message, ExitCode.ScheduleParsingError);
            }

            var schedule = new List<ScheduleCommand>();
            for (int i = 0; i < lines.Length; i++)
            {
                var words = lines[i].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0 || words[0].StartsWith("#", StringComparison.Ordinal))
                {
                    continue;
                }

                byte address = 0, data = 0;
                var twice = words.Length == 3 && string.Equals(words[2], "twice", StringComparison.OrdinalIgnoreCase);
                if (!(words.Length == 2 || twice)
                    || !byte.TryParse(words[0], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out address)
                    || !byte.TryParse(words[1], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out data))
                {
                    var message = string.Format(CultureInfo.InvariantCulture, "Line {0} of the schedule file is not a DALI frame: {1}", i + 1, lines[i]);
                    return Fail(Step.ScheduleFileError, message, message, ExitCode.ScheduleParsingError);
                }

                schedule.Add(new ScheduleCommand { LineNumber = i + 1, Line = lines[i].Trim(), Frame = (ushort)((address << 8) | data), SendTwice = twice });
            }

            Storage.Schedule = schedule;
            return new SuccessPurpose();
        }
    }
}
