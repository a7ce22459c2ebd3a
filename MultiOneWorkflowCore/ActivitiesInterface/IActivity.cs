using System;

namespace ActivitiesInterface
{
    /// <summary>
    /// One step of a workflow. The executor runs it on a thread of its own and picks the next step
    /// from the purpose the activity reports through Done.
    /// </summary>
    public interface IActivity
    {
        string Name { get; }

        event EventHandler<StateEventArgs> Done;

        event EventHandler<LoggableEventArgs> LoggableEvent;

        void Run();

        /// <summary>
        /// Asks a running activity to end; it still reports Done.
        /// </summary>
        void Terminate();
    }
}
