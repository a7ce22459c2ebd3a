namespace Utility
{
    /// <summary>
    /// The configuration modes by their numbers in DeviceConfigurationMode: template configuration,
    /// programming devices one after another from one file, is the normal mode.
    /// </summary>
    public enum Configuration
    {
        TemplateConfiguration
    }
}
