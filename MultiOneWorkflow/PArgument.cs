/*
 * Maps "/p" to an argument whose only not-recommended companion is IlArgument; ArgumentFactory
 * finds it through its FLAG constant.
 */
using System;
using System.Collections.Generic;
using MultiOneWorkflow.CommandLineArguments;

internal class PArgument : FlagArgumentBase, IArgument
{
    public const string FLAG = "/p";

    public PArgument() : base(FLAG)
    {
    }

    IEnumerable<Type> IArgument.NotRecommendedCombination()
    {
        var result = new List<Type>();
        result.Add(typeof(IlArgument));
        return result;
    }
}
