/*
 * Maps "/identifyonly" to an argument advising against SilentArgument and SuppressOutputArgument;
 * unlike the other flag classes it does not list IlArgument, and IlArgument does not list it.
 */
using System;
using System.Collections.Generic;
using MultiOneWorkflow.CommandLineArguments;

internal class IdentifyOnlyArgument : FlagArgumentBase, IArgument
{
    public const string FLAG = "/identifyonly";

    public IdentifyOnlyArgument() : base(FLAG)
    {
    }

    IEnumerable<Type> IArgument.NotRecommendedCombination()
    {
        var result = new List<Type>();
        result.Add(typeof(SilentArgument));
        result.Add(typeof(SuppressOutputArgument));
        return result;
    }
}
