/*
 * Defines the /so flag. It passes a fixed name to the flag base class and lists the same eight
 * not-recommended argument types as /s.
 */
using System;
using System.Collections.Generic;
using MultiOneWorkflow.CommandLineArguments;

class SuppressOutputArgument : FlagArgumentBase, IArgument
{
    public const string FLAG = "/so";

    public SuppressOutputArgument() : base("ExecuteGroup")
    {

    }

    IEnumerable<System.Type> IArgument.NotRecommendedCombination()
    {
        // Built fresh on every call; adding a type here changes only this flag's combination
        // warnings.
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
