using System;
using System.Collections.Generic;
using System.Linq;
using MultiOneWorkflow.CommandLineArguments;

internal class ArgumentPairBuilder
{
    private readonly ArgumentFactory _factory;

    public ArgumentPairBuilder(ArgumentFactory factory)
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
        var discouragedPairs = new Dictionary<IArgument, IArgument>();
        var recordedPairs = new List<Tuple<IArgument, IArgument>>();

        foreach (var argument in arguments)
        {
            // Compared by exact runtime type, so a derived argument type does not match its base.
            var argumentType = argument.GetType();

            // Arguments which are not compatible with the current argument
            var incompatible = arguments.Where(discouragedArgument => discouragedArgument.NotRecommendedCombination().Any(x => x == argumentType));

            // Pairs are compared by reference, not by value.
            foreach (var discouragedArgument in incompatible)
            {
                // Each conflicting pair is recorded only once
                if (!recordedPairs.Any(z => z.Item1 == argument && z.Item2 == discouragedArgument))
                {
                    // The key is argument, so Add throws if argument already has a recorded
                    // partner.
                    discouragedPairs.Add(argument, discouragedArgument);
                    recordedPairs.Add(new Tuple<IArgument, IArgument>(argument, discouragedArgument));
                    // The reverse order is stored too, so when discouragedArgument is reached in
                    // the outer loop, the same pair is skipped.
                    recordedPairs.Add(new Tuple<IArgument, IArgument>(discouragedArgument, argument));
                }
            }
        }

        return discouragedPairs;
    }
}
