using System;
using System.Collections.Generic;
using System.Linq;
using MultiOneWorkflow.CommandLineArguments;

internal class ArgumentPairBuilder
{
    private readonly ArgumentParser2 _factory;

    public ArgumentPairBuilder(ArgumentParser2 factory)
    {
        if (factory == null)
        {
            throw new ArgumentNullException("Factory", FailMessage.OnNull("Factory"));
        }

        _factory = factory;
    }

    public Dictionary<IArgument, IArgument> BuildArgumentPairs(string[] args)
    {
        IList<IArgument> arguments = _factory.ParseArguments(args);
        var result = new Dictionary<IArgument, IArgument>();
        var conflicts = new List<Tuple<IArgument, IArgument>>();

        foreach (var argument1 in arguments)
        {
            // Compared by exact runtime type, so a derived argument type does not match its base.
            var argumentType = argument1.GetType();

            // Arguments which are not compatible with the current argument
            var incompatible = arguments.Where(argument2 => argument2.NotRecommendedCombination().Any(x => x == argumentType));

            // Pairs are compared by reference, not by value.
            foreach (var argument2 in incompatible)
            {
                // Each conflicting pair is recorded only once
                if (!conflicts.Any(z => z.Item1 == argument1 && z.Item2 == argument2))
                {
                    // The key is argument1, so Add throws if argument1 already has a recorded
                    // partner.
                    result.Add(argument1, argument2);
                    conflicts.Add(new Tuple<IArgument, IArgument>(argument1, argument2));
                    // The reverse order is stored too, so when argument2 is reached in the outer
                    // loop, the same pair is skipped.
                    conflicts.Add(new Tuple<IArgument, IArgument>(argument2, argument1));
                }
            }
        }

        return result;
    }
}
