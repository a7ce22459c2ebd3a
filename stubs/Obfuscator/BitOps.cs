/// <summary>
/// Stands in for the obfuscator runtime's hidden integer constants, read by the command line
/// (PrivilegeLicense, StringHasher). It decodes nothing: each id is returned as the number itself.
/// </summary>
public static class BitOps
{
    public static int jj(int id)
    {
        return id;
    }
}
