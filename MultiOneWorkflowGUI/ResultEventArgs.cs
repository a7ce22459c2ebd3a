/// <summary>
/// Event arguments that carry one read-only result flag, fixed at construction.
/// </summary>
internal class ResultEventArgs : System.EventArgs
{
    private readonly bool _result;

    internal ResultEventArgs(bool result)
    {
        _result = result;
    }

    internal bool Result => _result;
}
