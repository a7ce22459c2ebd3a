/// <summary>
/// Texts for failed argument checks.
/// </summary>
internal static class FailMessage
{
    internal static string OnNull(string name)
    {
        return name + " must not be null.";
    }
}
