/// <summary>
/// Stands in for the obfuscator runtime's hidden integer constants of the desktop program
/// (the font sizes of the feature-mismatch page). It decodes nothing: each id gives the number
/// itself.
/// </summary>
public static class ResourceTables
{
    public static int GetInt(int id)
    {
        return id;
    }
}
