/// <summary>
/// Thin wrapper over static LicenseManager debug calls. A feature request passes its operation and
/// feature straight through; ReleaseAll calls DebugActivateWin32.
/// </summary>
internal class PrivilegesGateway
{
    internal void RequestFeature(PrivilegesWrapper.FeatureOperation operation, PrivilegesWrapper.Feature feature)
    {
        LicenseManager.DebugAddOperationOnFeatureWin32(operation, feature);
    }

    internal void ReleaseAll()
    {
        LicenseManager.DebugActivateWin32();
    }
}
