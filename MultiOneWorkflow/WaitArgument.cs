/*
 * Defines the /w flag. It passes a fixed name to the flag base class and names IlArgument as its
 * only not-recommended combination.
 */
using System;
using System.Collections.Generic;
using MultiOneWorkflow.CommandLineArguments;

class WaitArgument : FlagArgumentBase, IArgument
{
    public const string FLAG = "/w";

    public WaitArgument() : base("StopRun")
    {

    }

    IEnumerable<System.Type> IArgument.NotRecommendedCombination()
    {
        List<System.Type> output = new List<System.Type>();
        output.Add(typeof(IlArgument));

        return output;
    }
}
