/*
 * Defines the /s flag. It passes a fixed name to the flag base class and lists eight argument
 * types that are not recommended alongside it.
 */
using System;
using System.Collections.Generic;
using MultiOneWorkflow.CommandLineArguments;

class SilentArgument : FlagArgumentBase, IArgument
{
    public const string FLAG = "/s";

    public SilentArgument() : base("StartGroup")
    {

    }

    IEnumerable<System.Type> IArgument.NotRecommendedCombination()
    {
        // A new list is built on each call, so no list is shared between calls.
        List<System.Type> output = new List<System.Type>();
        
        output.Add(typeof(IlArgument));
        output.Add(typeof(FArgument));
        output.Add(typeof(LArgument));
        output.Add(typeof(LuArgument));
        output.Add(typeof(DllArgument));
        output.Add(typeof(DlfArgument));
        output.Add(typeof(DldpArgument));
        output.Add(typeof(IdentifyOnlyArgument));

        return output;
    }
}
