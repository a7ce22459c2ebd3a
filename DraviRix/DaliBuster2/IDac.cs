namespace DraviRix.DaliBuster2
{
	/// <summary>
	/// Gives you control of the DAC
	/// </summary>
	public interface IDac
	{
		/// <summary>
		/// Raw DAC setting; the ushort type limits it to 0 to 65535.
		/// </summary>
		ushort Value { get; set; }

	}
}
