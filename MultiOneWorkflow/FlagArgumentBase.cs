/*
 * Holds the flag a subclass passes in and exposes it only through IArgumentBase.Flag.
 */
using MultiOneWorkflow.CommandLineArguments;

internal abstract class FlagArgumentBase : IArgumentBase
{
    private readonly string _flag;

    protected FlagArgumentBase(string flag)
    {
        this._flag = flag;
    }

    string IArgumentBase.Flag => _flag;
}
