namespace WorkflowActivities.Storage
{
    /// <summary>
    /// How often a new data-logging file is started.
    /// </summary>
    public enum DataLoggingFileGenerationFrequency
    {
        PerDevice,
        PerBatch,
        PerDay,
        PerWeek,
        PerMonth
    }
}
