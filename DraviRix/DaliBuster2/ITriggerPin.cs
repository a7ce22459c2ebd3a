namespace DraviRix.DaliBuster2
{
	/// <summary>
	/// Gives you control of the trigger pin
	/// </summary>
	public interface ITriggerPin
	{
        /// <summary>
        /// Each call returns a bool outcome.
        /// </summary>
        bool Off();
        bool On();
        bool Toggle();

    }
}
