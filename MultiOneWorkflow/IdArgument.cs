/*
 * Maps "/id" to an argument discouraged only with IlArgument; its NotRecommendedCombination is
 * public, not an explicit IArgument implementation.
 */
using System;
using System.Collections.Generic;
using MultiOneWorkflow.CommandLineArguments;

internal class IdArgument : FlagArgumentBase, IArgument
{
    public const string FLAG = "/id";

    public IdArgument() : base(FLAG)
    {
    }

    public IEnumerable<Type> NotRecommendedCombination()
    {
        var result = new List<Type>();
        result.Add(typeof(IlArgument));
        return result;
    }
}
