using System;

namespace ActivitiesInterface
{
    /// <summary>
    /// A log line raised by an activity or the executor; the program decides where it goes from
    /// LogType and whether it is written from Level.
    /// </summary>
    public class LoggableEventArgs : EventArgs
    {
        public LoggableEventArgs(string message, DateTime time, Levels level, Type logType = Type.LogNormal)
        {
            Message = message;
            Time = time;
            Level = level;
            LogType = logType;
        }

        public enum Levels
        {
            Information,
            Info = Information,
            Error
        }

        public enum Type
        {
            LogNormal,
            LogAlways,
            LogFile
        }

        public string Message { get; private set; }

        public DateTime Time { get; private set; }

        public Levels Level { get; private set; }

        public Type LogType { get; private set; }
    }
}
