/// <summary>
/// Stands in for the obfuscator runtime's hidden strings of the desktop program (the default
/// batch size, the separator between unmapped features). It decodes nothing: each id gives the
/// placeholder "s" + id.
/// </summary>
public static class ResourceStrings
{
    public static string GetString(int id)
    {
        return "s" + id;
    }
}
