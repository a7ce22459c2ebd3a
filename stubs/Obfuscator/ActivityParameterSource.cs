/// <summary>
/// Stands in for the obfuscator runtime's hidden integer constants of the state-machine
/// factories. It decodes nothing: each id gives the number itself.
/// </summary>
public static class ActivityParameterSource
{
    public static int aw(int id)
    {
        return id;
    }
}
