namespace FeaturesHandler
{
    /// <summary>
    /// A feature as the workflow reports it: its id and extension.
    /// </summary>
    public interface IFeatureInfo
    {
        string FeatureId { get; }

        string FeatureIdExtension { get; }
    }
}
