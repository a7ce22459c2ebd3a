/*
 * Turns flag/value pairs into argument objects: ParseArguments gathers non-interface IArgument
 * types from the loaded assemblies, and for each flag CreateArgument instantiates the type that
 * GetTypeByFlag picks by its public FLAG value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MultiOneWorkflow.CommandLineArguments;

internal class ArgumentFactory
{
    public IList<IArgument> ParseArguments(string[] args)
    {
        if (args == null) throw new ArgumentNullException(nameof(args));

        // An odd count means some flag lacks its value; an empty array passes and yields an empty
        // list.
        if ((args.Length % 2) != 0) throw new ArgumentException("Arguments are on the form '/argument value'", nameof(args));

        IEnumerable<Type> types = AppDomain.CurrentDomain.GetAssemblies().SelectMany(assembly => assembly.GetTypes()).Where(type => typeof(IArgument).IsAssignableFrom(type) && (type.IsInterface == false)).ToList();

        var result = new List<IArgument>();

        // Only even indices are read and each value is skipped, so {"/il","x","/p","y"} yields
        // IlArgument then PArgument, and a repeated flag yields two instances.
        for (int index = 0; index < args.Length; index += 2)
        {
            result.Add(CreateArgument(types, args[index]));
        }

        return result;

    }
    private IArgument CreateArgument(IEnumerable<Type> types, string argumentFlag)
    {
        var type = GetTypeByFlag(types, argumentFlag);
        var instance = Activator.CreateInstance(type) as IArgument;

        if (instance == null)
        {
            throw new ArgumentException($"Unknown argument '{argumentFlag}' cannot create argument type.");
        }

        return instance;
    }

    private Type GetTypeByFlag(IEnumerable<Type> types, string flag)
    {
        foreach (var type in types)
        {
            var typeFlag = (string)type.GetField("FLAG").GetValue(null);

            // The comparison is exact and case-sensitive, and the first match in enumeration order
            // wins.
            if (typeFlag == flag)
            {
                return type;
            }
        }

        throw new ArgumentException($"Flag {flag} is not matched by any type found by reflection by assembly manager!", nameof(flag));
    }
}
