using System;
using System.Collections.Generic;
using MultiOneWorkflow.CommandLineArguments;

/// <summary>
/// Flag /v. It has no discouraged combinations, so the returned list is always empty.
/// </summary>
class VerboseArgument : FlagArgumentBase, IArgument
{
    public const string FLAG = "/v";

    public VerboseArgument() : base("GetCurrentVersion")
    {

    }

    IEnumerable<System.Type> IArgument.NotRecommendedCombination()
    {
        //adding nothing cause /v may be combined with any of the arguments
        return new List<System.Type>();
    }
}
