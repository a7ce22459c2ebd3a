using PrivilegesWrapper;

/// <summary>
/// A licence as the program asks it: whether it is activated and which privileges it grants. The
/// program runs with the privileges it started with, so a licence activated or deactivated since
/// needs a restart.
/// </summary>
public abstract class LicenseBase
{
    private readonly bool _activatedAtStart;

    protected LicenseBase()
    {
        _activatedAtStart = IsActivated;
    }

    public abstract bool IsActivated { get; }

    public bool IsRestartRequired => IsActivated != _activatedAtStart;

    public bool HasPrivilege(Feature feature, FeatureOperation operation)
    {
        return IsOperationAllowedOnFeature(feature, operation);
    }

    public abstract bool IsOperationAllowedOnFeature(Feature feature, FeatureOperation operation);
}
