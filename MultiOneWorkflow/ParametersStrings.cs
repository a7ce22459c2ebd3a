/// <summary>
/// The words the command line accepts as option values.
/// </summary>
internal static class ParametersStrings
{
    internal const string yes = "yes";
}
