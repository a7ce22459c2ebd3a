namespace DraviRix.Utilities
{
    /// <summary>
    /// Represents the modes for a timer.
    /// </summary>
    public enum TimerMode
    {
        OneShot = 0,
        Periodic = 1,
    }


    /// <summary>
    /// Represents the timer event capabilities.
    /// </summary>
    public struct TimerCaps
    {
        public int periodMin;
        public int periodMax;
    }

}
