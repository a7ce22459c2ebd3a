/*
 * Maps "/ctc" to an argument whose only not-recommended companion is IlArgument; ArgumentFactory
 * finds it through its FLAG constant.
 */
using System;
using System.Collections.Generic;
using MultiOneWorkflow.CommandLineArguments;

internal class CtcArgument : FlagArgumentBase, IArgument
{
    public const string FLAG = "/ctc";

    public CtcArgument() : base(FLAG)
    {
    }

    IEnumerable<Type> IArgument.NotRecommendedCombination()
    {
        var result = new List<Type>();
        result.Add(typeof(IlArgument));
        return result;
    }
}
