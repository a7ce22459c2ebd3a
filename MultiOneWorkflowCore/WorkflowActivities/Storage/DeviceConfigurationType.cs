namespace WorkflowActivities.Storage
{
    /// <summary>
    /// Kind of file the device configuration comes from.
    /// </summary>
    public enum DeviceConfigurationType
    {
        Normal,
        Scheduler,
        BlockFile,
        Encrypted,
        Fixed,
        COnlyNoBsFlow,
        ConventionalLine
    }
}
