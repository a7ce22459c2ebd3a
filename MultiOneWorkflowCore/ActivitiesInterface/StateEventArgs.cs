using System;

namespace ActivitiesInterface
{
    /// <summary>
    /// How an activity ended: Purpose holds one of the purpose objects (SuccessPurpose,
    /// FailurePurpose, ...), which the executor maps to a transition.
    /// </summary>
    public class StateEventArgs : EventArgs
    {
        public StateEventArgs(object purpose)
        {
            Purpose = purpose;
        }

        public object Purpose { get; private set; }
    }
}
