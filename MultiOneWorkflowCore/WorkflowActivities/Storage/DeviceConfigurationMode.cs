namespace WorkflowActivities.Storage
{
    /// <summary>
    /// How devices are configured in one run: one after another (Normal), a counted batch (Batch),
    /// or one device per start (SingleShot), and the desktop program's device-configuration modes.
    /// </summary>
    public enum DeviceConfigurationMode
    {
        Normal,
        Batch,
        SingleShot,
        Configure,
        Full,
        DaliDeviceConfiguration,
        ConfigureSchedulerFile,
        WriteDevice
    }
}
