namespace WorkflowActivities.Storage
{
    /// <summary>
    /// The profile a workflow runs under: DEFAULT for the command-line program, AutoDetect for the
    /// desktop program.
    /// </summary>
    public enum WorkflowProfile
    {
        DEFAULT,
        AutoDetect
    }
}
