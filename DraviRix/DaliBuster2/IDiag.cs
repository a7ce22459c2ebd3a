namespace DraviRix.DaliBuster2
{
	/// <summary>
	/// Gives you access to the diagnostic functions
	/// </summary>
	public interface IDiag
	{
        /// <summary>
        /// Groups the trigger pin, DAC and codec behind one diagnostics object.
        /// </summary>
        ITriggerPin TriggerPin { get; }
        IDac Dac { get; }
        IDaliCodec Codec { get; }

    }
}
