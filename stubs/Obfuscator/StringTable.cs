/// <summary>
/// Stands in for the obfuscator runtime's hidden strings of the state-machine factories, the
/// activity ids of DeviceConfigurationModifier. It decodes nothing: each id gives the placeholder
/// "s" + id.
/// </summary>
public static class StringTable
{
    public static string at(int id)
    {
        return "s" + id;
    }
}
