using System;

namespace DraviRix.Dali
{
	/// <summary>
	/// IMacroRecorder provides an interface to record user-actions during the run of
	/// MBXL so that automatic test scripts can be produced from these actions.
	/// The responsibility for defining the exact scripting language remains
	/// at the desired authority, e.g. DALI-forum.
	/// </summary>
	public interface IMacroRecorder
	{
		/// <summary>
		/// Start or restart recording actions
		/// </summary>
		void Record();

		/// <summary>
		/// Stop recording actions
		/// </summary>
		void Stop();

		/// <summary>
		/// Pause recording of actions
		/// </summary>
		void Pause();

		/// <summary>
		/// Flag that indicates if IMacroRecorder is capturing actitivity or not.
		/// </summary>
		Boolean Running { get; }

		/// <summary>
		/// Get recorded actions as compilable code.
		/// </summary>
		string Code { get; }
		/// <summary>
		/// The recorded actions as a script, kept apart from Code, which gives the compilable form.
		/// </summary>
		string Script { get; }

	}
}
