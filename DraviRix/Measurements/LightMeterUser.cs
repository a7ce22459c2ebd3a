/*
 * Implements ILightMeter by asking the operator for every value through dialogs, so Start and Stop
 * do nothing. Colour values are parsed with en-US rules. The monitoring methods ignore fileName
 * and measurementAccuracy: each shows or logs the message, and the curve and flicker checks return
 * the operator's yes or no.
 */
using System.Globalization;
using System.Windows.Forms;

using DraviRix.Utilities;
using DraviRix.Generic;

namespace DraviRix.Measurements
{
	/// <summary>
	/// Summary for the "manual" light meter class. 
	/// It asked the operator for the measurement values
	/// </summary>

	internal class LightMeterUser : ILightMeter
	{
		/// <summary>
		/// Fixes '.' as the decimal separator whatever the machine culture is, so "0.45" parses the
		/// same everywhere.
		/// </summary>
		private CultureInfo EnUsCultureInfo = new CultureInfo("en-US");

		bool ILightMeter.Start()
		{
			return true;
		}

		bool ILightMeter.Stop()
		{
			return true;
		}

		bool ILightMeter.GetLampState(ref bool boLampOn)
		// yes/no box
		{
			boLampOn = UserInput.YesNoBox("Test lamp on", "Is the lamp currently burning?");
			return true;
		}

		bool ILightMeter.GetRelativeLightOutput(ref double L)
		{

			// Stays false, with L unchanged, when the dialog is cancelled or the text is empty.
			bool boReturn = false;

			string theInput = "";

			if (UserInput.InputBox("Relative light output", "Measure the relative light output: ?", ref theInput) == System.Windows.Forms.DialogResult.OK && theInput.Length != 0)
			{
				L = double.Parse(theInput, System.Globalization.NumberStyles.Float, EnUsCultureInfo);
				boReturn = true;
			}
			return boReturn;
		}

		/// <summary>
		/// This method returns false when a dialog is cancelled; values entered before the cancel
		/// have already been stored.
		/// </summary>
		bool ILightMeter.GetXyYValues(ref double x, ref double y, ref double Y)
		{
			bool boReturn = true;
			string theInput = "";

			if (UserInput.InputBox("xyY values", "x-coordinate: ?", ref theInput) != System.Windows.Forms.DialogResult.OK)
				return false;
			x = double.Parse(theInput, System.Globalization.NumberStyles.Float, EnUsCultureInfo);

			if (UserInput.InputBox("xyY values", "y-coordinate: ?", ref theInput) != System.Windows.Forms.DialogResult.OK)
				return false;
			y = double.Parse(theInput, System.Globalization.NumberStyles.Float, EnUsCultureInfo);

			if (UserInput.InputBox("xyY values", "'Y' value: ?", ref theInput) != System.Windows.Forms.DialogResult.OK)
				return false;
			Y = double.Parse(theInput, System.Globalization.NumberStyles.Float, EnUsCultureInfo);

			return boReturn;
		}

		/// <summary>
		/// Same cancel rule as GetXyYValues: values stored before a cancelled prompt are kept.
		/// </summary>
		bool ILightMeter.GetLabValues(ref double L, ref double a, ref double b)
		{
			bool boReturn = true;
			string theInput = "";

			if (UserInput.InputBox("Lab values", "L: ?", ref theInput) != System.Windows.Forms.DialogResult.OK)
				return false;
			L = double.Parse(theInput, System.Globalization.NumberStyles.Float, EnUsCultureInfo);

			if (UserInput.InputBox("Lab values", "'a' value: ?", ref theInput) != System.Windows.Forms.DialogResult.OK)
				return false;
			a = double.Parse(theInput, System.Globalization.NumberStyles.Float, EnUsCultureInfo);

			if (UserInput.InputBox("Lab values", "'b' value: ?", ref theInput) != System.Windows.Forms.DialogResult.OK)
				return false;
			b = double.Parse(theInput, System.Globalization.NumberStyles.Float, EnUsCultureInfo);

			return boReturn;

		}

		bool ILightMeter.GetLuvValues(ref double L, ref double u, ref double v)
		{
			bool boReturn = true;
			string theInput = "";

			if (UserInput.InputBox("Lu'v' values", "L: ?", ref theInput) != System.Windows.Forms.DialogResult.OK)
				return false;
			L = double.Parse(theInput, System.Globalization.NumberStyles.Float, EnUsCultureInfo);

			if (UserInput.InputBox("Lu'v' values", "' u' ' value: ?", ref theInput) != System.Windows.Forms.DialogResult.OK)
				return false;
			u = double.Parse(theInput, System.Globalization.NumberStyles.Float, EnUsCultureInfo);

			if (UserInput.InputBox("Lu'v' values", "' v' ' value: ?", ref theInput) != System.Windows.Forms.DialogResult.OK)
				return false;
			v = double.Parse(theInput, System.Globalization.NumberStyles.Float, EnUsCultureInfo);

			return boReturn;
		}

		/// <summary>
		/// The dialog result is ignored, so a cancelled prompt still reaches double.Parse with
		/// whatever text theInput holds.
		/// </summary>
		bool ILightMeter.GetTcValue(ref double Tc)
		{
			bool boReturn = true;
			string theInput = "";

			UserInput.InputBox("Tc Value", "Measure the Tc value: ?", ref theInput);
			Tc = double.Parse(theInput, System.Globalization.NumberStyles.Float, EnUsCultureInfo);
			return boReturn;
		}

		void ILightMeter.PrepareFadeTimeMeasurement()
		{
			MessageBox.Show("Prepare oscilloscope for fade time measurements");
		}

		/// <summary>
		/// Unlike the other values, the fade time is parsed with the current culture and without a
		/// result check, and it is returned directly as milliseconds.
		/// </summary>
		int ILightMeter.MeasureFadeTime()
		{
			string theInput = "";
			UserInput.InputBox("Fade time", "Fade time in milliseconds?", ref theInput);
			return int.Parse(theInput);
		}

        /// <summary>
        /// Only shows the message, because no sampling is needed when the operator judges the
        /// curve.
        /// </summary>
        void ILightMeter.PrepareLightOutputMonitoring(string message, int measurementAccuracy)
        {
           MessageBox.Show(message);
        }

        /// <summary>
        /// Both dimming-curve checks ask the same yes or no question, so the wording of message
        /// alone tells the operator which direction to confirm.
        /// </summary>
        bool ILightMeter.IsDimmingCurveStrictlyMonotonicallyNonIncreasing(string message, string fileName)
        {
            Logger.Instance.Log(Severity.Information, typeof(LightMeterUser).ToString(), message);

			return UserInput.YesNoBox("Dimming Curve", message);
        }

        bool ILightMeter.IsDimmingCurveStrictlyMonotonicallyNonDecreasing(string message, string fileName)
        {
            Logger.Instance.Log(Severity.Information, typeof(LightMeterUser).ToString(), message);

            return UserInput.YesNoBox("Dimming Curve", message);
        }

        /// <summary>
        /// Yes returns true, meaning flicker was seen, which matches the DaliBuster meter where
        /// true also means flicker.
        /// </summary>
        bool ILightMeter.AnyLightFlickering(string message, string fileName)
        {
            Logger.Instance.Log(Severity.Information, typeof(LightMeterUser).ToString(), message);

            return UserInput.YesNoBox("Lamp output", message);
        }
    }
}
