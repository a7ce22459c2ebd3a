namespace Logging
{
    /// <summary>
    /// Message levels in rising order; a logger set to one level writes that level and those above.
    /// </summary>
    public enum Verbosity
    {
        Info,
        Warning,
        Error,
        Fatal
    }
}
