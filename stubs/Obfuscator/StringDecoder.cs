/// <summary>
/// Stands in for the obfuscator runtime's string table, through which the command line reads its hidden strings
/// (the Strings resource's base name and keys, PrivilegeLicense's messages). It decodes nothing:
/// each id gives the placeholder "s" + id, under which the command line's Strings resource is shipped.
/// </summary>
public static class StringDecoder
{
    public static string jg(int id)
    {
        return "s" + id;
    }
}
