/*
 * Maps "/il" to an argument that advises against fifteen other types, including SilentArgument,
 * SuppressOutputArgument, DebugArgument and WaitArgument but not IdentifyOnlyArgument; flag
 * classes such as AddressArgument and FArgument list IlArgument in turn, so the pairing is
 * discouraged from both sides.
 */
using System;
using System.Collections.Generic;
using MultiOneWorkflow.CommandLineArguments;

internal class IlArgument : FlagArgumentBase, IArgument
{
    public const string FLAG = "/il";

    public IlArgument() : base(FLAG)
    {
    }

    IEnumerable<Type> IArgument.NotRecommendedCombination()
    {
        var result = new List<Type>();
        result.Add(typeof(CtcArgument));
        result.Add(typeof(AddressArgument));
        result.Add(typeof(IdArgument));
        result.Add(typeof(CArgument));
        result.Add(typeof(DlfArgument));
        result.Add(typeof(DllArgument));
        result.Add(typeof(DldpArgument));
        result.Add(typeof(FArgument));
        result.Add(typeof(LArgument));
        result.Add(typeof(LuArgument));
        result.Add(typeof(PArgument));
        result.Add(typeof(SuppressOutputArgument));
        result.Add(typeof(SilentArgument));
        result.Add(typeof(DebugArgument));
        result.Add(typeof(WaitArgument));
        return result;
    }
}
