namespace DraviRix.Measurements
{
	/// <summary>
	/// Encapsulates a result of a measurement with a digital meter
	/// </summary>
	public class DMMeterResult
	{
		public DMMeterResult()
		{
		}
		/// <summary>
		/// Unit this result is in
		/// </summary>
		public string Unit;

		/// <summary>
		/// Validity of result
		/// </summary>
		public bool   valid;

		/// <summary>
		/// Actual result
		/// </summary>
		public double	Value;
	}
}
