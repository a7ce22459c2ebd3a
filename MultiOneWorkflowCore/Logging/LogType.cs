namespace Logging
{
    /// <summary>
    /// Kind of destination a logger writes to; a File destination comes with its path, a Console
    /// destination with none.
    /// </summary>
    public enum LogType
    {
        File,
        Console
    }
}
