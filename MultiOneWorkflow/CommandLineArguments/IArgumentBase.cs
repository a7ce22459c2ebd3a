/*
 * Base argument contract: an argument exposes only its flag string.
 */
namespace MultiOneWorkflow.CommandLineArguments
{
	public interface IArgumentBase
	{
		string Flag { get; }
	}
}
