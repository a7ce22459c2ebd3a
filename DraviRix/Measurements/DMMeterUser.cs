/*
 * Stands in for a real meter by asking the operator to type the reading shown on the display into
 * an input box. Start and Stop do nothing and report success. ActualValue is always an invalid
 * zero with unit "A".
 */
using DraviRix.Utilities;

namespace DraviRix.Measurements
{
	/// <summary>
	/// Dummy DMM; has interface AND implementation 
	/// </summary>
	internal class DMMeterUser : IDMMeter
	{
		#region IDMMeter implementation
		bool IDMMeter.Start()
		{
			return true;
		}
		bool IDMMeter.Stop()
		{
			return true;
		}
		DMMeterResult IDMMeter.ActualValue
		{
			get
			{
				DMMeterResult retVal = new DMMeterResult();
				retVal.Unit ="A";
				retVal.valid = false;
				retVal.Value =0;
				return retVal;
			}
		}
		bool IDMMeter.GetActualVoltage(ref double voltage)
		{
			string userInput = "";
			UserInput.InputBox("Actual value (V Mode)"," What value is displayed?", ref userInput );
            
			// Parses with the current culture; empty or non-numeric input returns false.
			return double.TryParse(userInput, out voltage);
		}
		bool IDMMeter.GetActualCurrent(ref double current)
		{
			string userInput = "";
			// The prompt asks for an mA reading, and the typed number is returned as entered, with
			// no scaling.
			UserInput.InputBox("Actual value (mA Mode)"," What value is displayed?", ref userInput );
            
			return double.TryParse(userInput, out current);
		}
		#endregion
	}
}
