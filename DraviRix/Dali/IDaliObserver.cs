namespace DraviRix.Dali
{
	/// <summary>
	/// Interface to observe activties on the DALI Bus
	/// </summary>
	public interface IDaliObserver
	{
		/// <summary>
		/// Add a Observer delegate
		/// </summary>
		/// <param name="observer"></param>
		void AddObserver(DaliObserve observer);

		/// <summary>
		/// Removes a delegate
		/// </summary>
		/// <param name="observer"></param>
		void RemoveObserver(DaliObserve observer);
	}
}
