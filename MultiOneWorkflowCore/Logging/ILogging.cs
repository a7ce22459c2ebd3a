using System;

namespace Logging
{
    /// <summary>
    /// A named logger writing each message to its destinations, filtered by its verbosity.
    /// </summary>
    public interface ILogging
    {
        void Info(string message);

        void Warning(string message);

        void Error(string message, Exception exception = null);

        void Fatal(string message);

        /// <summary>
        /// Messages below this level are dropped from the filtered destinations; the default is Info,
        /// so everything is written until it is raised.
        /// </summary>
        void SetVerbosity(Verbosity verbosity);
    }
}
