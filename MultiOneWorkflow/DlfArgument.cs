/*
 * Maps "/dlf" to an argument that ArgumentFactory locates through its FLAG constant; it advises
 * against combining with IlArgument, SilentArgument or SuppressOutputArgument, in a new list per
 * call.
 */
using System;
using System.Collections.Generic;
using MultiOneWorkflow.CommandLineArguments;

internal class DlfArgument : FlagArgumentBase, IArgument
{
    public const string FLAG = "/dlf";

    public DlfArgument() : base(FLAG)
    {
    }

    IEnumerable<Type> IArgument.NotRecommendedCombination()
    {
        var result = new List<Type>();
        result.Add(typeof(IlArgument));
        result.Add(typeof(SilentArgument));
        result.Add(typeof(SuppressOutputArgument));
        return result;
    }
}
