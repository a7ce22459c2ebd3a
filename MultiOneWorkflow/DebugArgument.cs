/*
 * Defines the /d flag. It passes a fixed name to the flag base class and reports IlArgument as the
 * one argument not recommended alongside it.
 */
using System;
using System.Collections.Generic;
using MultiOneWorkflow.CommandLineArguments;

class DebugArgument : FlagArgumentBase, IArgument
{
    public const string FLAG = "/d";

    public DebugArgument() : base("ShowComponentsVersions")
    {

    }

    IEnumerable<System.Type> IArgument.NotRecommendedCombination()
    {
        List<System.Type> output = new List<System.Type>();
        output.Add(typeof(IlArgument));

        return output;
    }
}
