/*
 * Argument contract that also names the argument types it is not recommended to combine with.
 */
using System;
using System.Collections.Generic;

namespace MultiOneWorkflow.CommandLineArguments
{
	public interface IArgument : IArgumentBase
	{
		IEnumerable<Type> NotRecommendedCombination();
	}
}
