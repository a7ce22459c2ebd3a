using System;
using System.Collections.Generic;
using MultiOneWorkflow.CommandLineArguments;

/// <summary>
/// Switch /i, the interface to program through. It goes with every other switch.
/// </summary>
internal class InterfaceArgument : FlagArgumentBase, IArgument
{
    public const string FLAG = "/i";

    public InterfaceArgument() : base(FLAG)
    {
    }

    IEnumerable<Type> IArgument.NotRecommendedCombination()
    {
        return new List<Type>();
    }
}
