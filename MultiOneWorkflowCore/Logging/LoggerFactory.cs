/*
 * Builds loggers that send each message to a list of console and file destinations, deciding per
 * destination whether it passes. The verbosity filters the console, and files too unless verbose
 * file logging is on; logAlways lets everything through. File writes from all loggers share one
 * lock.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Logging
{
    public static class LoggerFactory
    {
        /// <summary>
        /// Creates a logger for the given destinations (a file path, or null for the console).
        /// With verboseFileLogging its files get every message whatever the verbosity, which then
        /// filters only the console; with logAlways the verbosity is ignored everywhere.
        /// </summary>
        public static ILogging CreateLogger(string name, List<Tuple<LogType, string>> destinations, bool verboseFileLogging, bool logAlways = false)
        {
            return new Logger(name, destinations, verboseFileLogging, logAlways);
        }

        private class Logger : ILogging
        {
            // Shared by all loggers, since several of them may write to the same file.
            private static readonly object _fileLock = new object();

            private readonly string _name;
            private readonly List<Tuple<LogType, string>> _destinations;
            private readonly bool _verboseFileLogging;
            private readonly bool _logAlways;
            private Verbosity _verbosity = Verbosity.Info;

            internal Logger(string name, List<Tuple<LogType, string>> destinations, bool verboseFileLogging, bool logAlways)
            {
                _name = name;
                _destinations = destinations;
                _verboseFileLogging = verboseFileLogging;
                _logAlways = logAlways;
            }

            public void Info(string message) => Write(Verbosity.Info, message);

            public void Warning(string message) => Write(Verbosity.Warning, message);

            /// <summary>
            /// The exception is appended on its own line using its ToString text, so its type,
            /// message and stack trace reach the log.
            /// </summary>
            public void Error(string message, Exception exception = null) => Write(Verbosity.Error, exception == null ? message : message + Environment.NewLine + exception);

            public void Fatal(string message) => Write(Verbosity.Fatal, message);

            public void SetVerbosity(Verbosity verbosity) => _verbosity = verbosity;

            private void Write(Verbosity level, string message)
            {
                // Example: with verbosity Warning and verbose file logging on, an Info message is
                // skipped on the console but appended to each file.
                bool passesVerbosity = _logAlways || level >= _verbosity;
                foreach (var destination in _destinations)
                {
                    // Any destination that isn't Console is treated as a file whose path is Item2.
                    if (destination.Item1 == LogType.Console)
                    {
                        if (passesVerbosity)
                        {
                            // Info lines go to the console bare; other levels are prefixed with
                            // the enum name, e.g. "Error: ...".
                            Console.WriteLine(level == Verbosity.Info ? message : $"{level}: {message}");
                        }
                    }
                    else if (passesVerbosity || _verboseFileLogging)
                    {
                        string line = $"{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture)} [{level}] {_name}: {message}{Environment.NewLine}";
                        lock (_fileLock)
                        {
                            // Creating the folder on every write lets a log path point into a
                            // missing directory; the call does nothing when the folder exists.
                            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(destination.Item2)));
                            File.AppendAllText(destination.Item2, line);
                        }
                    }
                }
            }
        }
    }
}
