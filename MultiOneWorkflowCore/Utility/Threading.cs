using System;
using System.Threading;

namespace Utility
{
    public static class Threading
    {
        /// <summary>
        /// Runs the action on a new background thread with the given name and returns at once, so
        /// the caller (a UI thread) does not wait for it.
        /// </summary>
        public static void ThreadedExecution(Action action, string threadName)
        {
            new Thread(() => action()) { Name = threadName, IsBackground = true }.Start();
        }
    }
}
