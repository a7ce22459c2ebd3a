namespace DevLayer.Activity
{
    /// <summary>
    /// How the configuration of a device ended, as the data log records it.
    /// </summary>
    public enum ConfigurationResult
    {
        Unknown,
        Success,
        Failure
    }
}
