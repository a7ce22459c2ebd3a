namespace PrinterModule
{
    /// <summary>
    /// The result of a print command, carried by PrinterEventArgs.
    /// </summary>
    public enum PrintExitCode
    {
        Unknown,
        PrintError,
        Paused,
        PendingDeletion,
        Completed,
        InvalidPrinter,
        FailedToGetDefaultPrinter,
        Exception
    }
}
