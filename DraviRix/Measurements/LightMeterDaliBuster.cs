/*
 * Implements ILightMeter on a DaliBuster2 device: relative light output is read from a
 * light-sensor ADC channel, while lamp state and the colour values (xyY, Lab, Lu'v', Tc) are asked
 * from the operator through dialogs. The resource string supplies the device id at construction.
 * Start attaches a queue on that device's DaliBuster2Adc instance, and Stop detaches it. For curve
 * and flicker tests, PrepareLightOutputMonitoring starts a background thread that appends readings
 * to LightOutputValues. A later IsDimmingCurve… or AnyLightFlickering call aborts that thread,
 * smooths the samples with a moving average, judges them and passes the raw and processed series
 * to LightOutputGraphPlotter.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Drawing;
using ZedGraph;

using DraviRix.Generic;
using DraviRix.Utilities;
using DraviRix.DaliBuster2Driver;

namespace DraviRix.Measurements
{
	/// <summary>
	/// Summary description for LightMeterDaliBuster.
	/// </summary>
	internal class LightMeterDaliBuster : ILightMeter
    {
        /// <summary>
        /// Sampling thread created by PrepareLightOutputMonitoring and aborted by the evaluation
        /// methods, so one of those methods must follow each preparation.
        /// </summary>
        private System.Threading.Thread threadDimmingCurve;

        /// <summary>
        /// Splits "prefix::device::logDirectory" or "prefix::device" on "::". For example,
        /// "DALI_BUSTER2::2::logs" gives device 2 and logDirectory "logs", and "DALI_BUSTER2::2"
        /// gives device 2 with logDirectory left unchanged.
        /// </summary>
        public bool EvaluateDaliBusterResourceDesc(string resourceDescription, ref int device, ref string logDirectory)
        {
            System.Text.RegularExpressions.Regex regex1 = new System.Text.RegularExpressions.Regex(@"(.*)::(.*)::(.*)");
            System.Text.RegularExpressions.Match match = regex1.Match(resourceDescription);
            // A failed match has a single group, so this count also tells whether it matched.
            if (match.Groups.Count == 4)
            {
                // int.Parse throws if the middle part is not an integer, so a malformed id
                // surfaces as an exception rather than a false return.
                device = int.Parse(match.Groups[2].Value);
                logDirectory = match.Groups[3].Value;
                return true;
            }
            else
            {
                // Fallback for a description with no log directory, tried only after the
                // three-part pattern fails.
                System.Text.RegularExpressions.Regex regex2 = new System.Text.RegularExpressions.Regex(@"(.*)::(.*)");
                match = regex2.Match(resourceDescription);
                if (match.Groups.Count == 3)
                {
                    device = int.Parse(match.Groups[2].Value);
                    return true;
                }
            }
            return false;

        }
        
        private CultureInfo EnUsCultureInfo = new CultureInfo("en-US");
        /// <summary>
        /// Stays -1 when the resource description does not match either pattern, and that -1 is
        /// still passed to every device call.
        /// </summary>
        private int DaliBusterDeviceId = -1;
        /// <summary>
        /// Handle returned by Attach in Start; MeasureFadeTime and Stop use it, so Start must run
        /// first.
        /// </summary>
        private int queueHandle = -1;
        /// <summary>
        /// Filled by the sampling thread and read by the evaluation methods after that thread is
        /// aborted.
        /// </summary>
        private List<double> LightOutputValues = new List<double>();

        public LightMeterDaliBuster(string resourceDescription)
        {
            string logDirectory = "";
            // The description is passed by the factory; on failure only an information entry is
            // logged and the object is still created.
            if (!EvaluateDaliBusterResourceDesc(resourceDescription, ref DaliBusterDeviceId, ref logDirectory))
            {
                Logger.Instance.Log(Severity.Information,ToString(),"Could not evaluate " + resourceDescription);
            }               
        }

        bool ILightMeter.Start()
        {
            DaliBuster2Adc.Instance(DaliBusterDeviceId).Start();
            // The ADC instance is started before a queue is attached to it.
            queueHandle = DaliBuster2Adc.Instance(DaliBusterDeviceId).Attach();
            return true;
        }

        bool ILightMeter.Stop()
        {
            // Reverse of Start: the queue is detached before the instance is stopped.
            DaliBuster2Adc.Instance(DaliBusterDeviceId).Detach(queueHandle);
            DaliBuster2Adc.Instance(DaliBusterDeviceId).Stop();
            return true;
        }

        bool ILightMeter.GetLampState(ref bool boLampOn)
        {
            boLampOn = UserInput.YesNoBox("Test lamp on", "Is the lamp currently burning?");
            return true;
        }

        private bool IsLightSensorOverloaded ()
        {
            Dalibuster2inputControl intensitySensorOverLoadFeedControl = new Dalibuster2inputControl(DaliBusterDeviceId);
            // The input switch to read is selected before the read, so this order must stay.
            intensitySensorOverLoadFeedControl.SetInputSwitchToBeReadStatus = Dalibuster2inputControl.InputSwitches_t.LightOverFeedSensor;

            if(intensitySensorOverLoadFeedControl.InputswitchTobeRead() == true)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true and sets L only for a reading from 1251 to 4095. For example, 1300 is
        /// stored, while 1250 is rejected with the saturation message and L keeps its old value.
        /// </summary>
        bool ILightMeter.GetRelativeLightOutput(ref double L)
        {
            bool boReturn = true;

            // An overloaded sensor is reported before any ADC read takes place.
            bool overloaded = IsLightSensorOverloaded();
            if (overloaded == true)
            {
                boReturn = false;
                Logger.Instance.Log(Severity.Error, ToString(), "Light sensor is in overload condition");
                return boReturn;
            }

            boReturn = true;

            Dalibuster2ADCControl lightSensor = new Dalibuster2ADCControl(DaliBusterDeviceId);
            lightSensor.channel = Dalibuster2ADCControl.dalibuster2ADCControls_t.ReadLightSensorChannel;

            double data = lightSensor.ReadADC();

            // 0 and anything from 4096 up count as a failed read rather than a measurement.
            if ((data == 0) || (data >= 4096))
            {
                boReturn = false;
                Logger.Instance.Log(Severity.Error, ToString(), "Error retrieving relative light output!");
            }
            else
            {
                // Readings at or below 1250 are refused even though they are valid ADC values.
                if (data <= 1250)
                {
                   boReturn = false;
                   Logger.Instance.Log(Severity.Error, ToString(), "Sensor is close to saturation please adjust the light output to active region(1300)");
                }
                else
                {
                    L = data;
                }                               
            }
            return boReturn;
  
        }

        /// <summary>
        /// Each prompt reuses theInput, and the dialog result is ignored. Parsing with en-US
        /// expects a '.' decimal point, as in "0.45", and the method returns true whenever parsing
        /// succeeds.
        /// </summary>
        bool ILightMeter.GetXyYValues(ref double x, ref double y, ref double Y)
        {
            bool boReturn = true;
            string theInput = "";

            UserInput.InputBox("xyY values", "x-coordinate: ?", ref theInput);
            x = double.Parse(theInput, System.Globalization.NumberStyles.Float, EnUsCultureInfo);

            UserInput.InputBox("xyY values", "y-coordinate: ?", ref theInput);
            y = double.Parse(theInput, System.Globalization.NumberStyles.Float, EnUsCultureInfo);

            UserInput.InputBox("xyY values", "'Y' value: ?", ref theInput);
            Y = double.Parse(theInput, System.Globalization.NumberStyles.Float, EnUsCultureInfo);

            return boReturn;
        }

        bool ILightMeter.GetLabValues(ref double L, ref double a, ref double b)
        {
            bool boReturn = true;
            string theInput = "";

            UserInput.InputBox("Lab values", "L: ?", ref theInput);
            L = double.Parse(theInput, System.Globalization.NumberStyles.Float, EnUsCultureInfo);

            UserInput.InputBox("Lab values", "'a' value: ?", ref theInput);
            a = double.Parse(theInput, System.Globalization.NumberStyles.Float, EnUsCultureInfo);

            UserInput.InputBox("Lab values", "'b' value: ?", ref theInput);
            b = double.Parse(theInput, System.Globalization.NumberStyles.Float, EnUsCultureInfo);

            return boReturn;

        }

        bool ILightMeter.GetLuvValues(ref double L, ref double u, ref double v)
        {
            bool boReturn = true;
            string theInput = "";

            UserInput.InputBox("Lu'v' values", "L: ?", ref theInput);
            L = double.Parse(theInput, System.Globalization.NumberStyles.Float, EnUsCultureInfo);

            UserInput.InputBox("Lu'v' values", "' u' ' value: ?", ref theInput);
            u = double.Parse(theInput, System.Globalization.NumberStyles.Float, EnUsCultureInfo);

            UserInput.InputBox("Lu'v' values", "' v' ' value: ?", ref theInput);
            v = double.Parse(theInput, System.Globalization.NumberStyles.Float, EnUsCultureInfo);

            return boReturn;
        }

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
 
        }

        /// <summary>
        /// Waits 4 s, then only checks whether the queue attached in Start holds any objects. It
        /// returns -1 when the queue is empty and 0 otherwise.
        /// </summary>
        int ILightMeter.MeasureFadeTime()
        {

            Thread.Sleep(4000);
            if (DaliBuster2Adc.Instance(DaliBusterDeviceId).GetObjects(this.queueHandle).Length == 0)
            {
                Logger.Instance.Log(Severity.Error, typeof(LightMeterDaliBuster).ToString(), "Invalid (empty) measurement from DaliBuster2Adc");
                return -1;
            }
            
            return 0;
        }

        /// <summary>
        /// Moving average that returns a new list through light_values_out and leaves the input
        /// list alone. With grid 1 and width 3, the six values 1,2,3,4,5,6 give the averages 2,3,4.
        /// The last value is never used, and a list of width or fewer values gives an empty result.
        /// </summary>
        private static void FilterNoise(List<double> light_values, ref List<double> light_values_out, int grid, int width)
        {
            List<double> filteredData = new List<double>();
            int i = 0;
            // The bound keeps i+width inside the list, so the inner loop always sums exactly width
            // values.
            while ((i < light_values.Count - width))
            {
                double sum = 0;
                double filter = 0;
                int j = 0;
                for (j = 0; (j < width) && (i < light_values.Count); j++)
                {
                    sum += light_values[(i + j)];
                }
                filter = (sum / j);
                i += grid;
                filteredData.Add(filter);
            }
            light_values_out = filteredData;
        }
        
        /// <summary>
        /// LightOutputValues is cleared before the thread starts, so the sampler always writes into
        /// an empty list. measurementAccuracy is passed on as the sleep in milliseconds between
        /// readings.
        /// </summary>
        void ILightMeter.PrepareLightOutputMonitoring(string message, int measurementAccuracy)
        {
           Logger.Instance.Log(Severity.Information, typeof(LightMeterDaliBuster).ToString(), message);

            Dalibuster2ADCControl lightSensor = new Dalibuster2ADCControl(DaliBusterDeviceId);
            lightSensor.channel = Dalibuster2ADCControl.dalibuster2ADCControls_t.ReadLightSensorChannel;            

            // The configured sensor object is captured by the lambda and used only on the new
            // thread.
            threadDimmingCurve = new System.Threading.Thread(() => LightOutputMeasurement(lightSensor, measurementAccuracy));//pass data of light sensor in thread
            LightOutputValues.Clear();
            threadDimmingCurve.Start();
        }

        /// <summary>
        /// Maps to the "decreasing" branch of the shared check. The direction string also selects
        /// the ±15 trimming band in RemoveStabilisedLightLevels.
        /// </summary>
        bool ILightMeter.IsDimmingCurveStrictlyMonotonicallyNonIncreasing(string message, string fileName)
        {
            Logger.Instance.Log(Severity.Information, typeof(LightMeterDaliBuster).ToString(), message);

            return IsDimmingCurveStrictlyMonotonic(fileName, "decreasing");
        }

        bool ILightMeter.IsDimmingCurveStrictlyMonotonicallyNonDecreasing(string message, string fileName)
        {
            Logger.Instance.Log(Severity.Information, typeof(LightMeterDaliBuster).ToString(), message);

            return IsDimmingCurveStrictlyMonotonic(fileName, "increasing");
        }

        /// <summary>
        /// Only the direction strings "increasing" and "decreasing" are handled. Any other value is
        /// logged as fatal, and the method still returns true.
        /// </summary>
        private bool IsDimmingCurveStrictlyMonotonic(string fileName, string dimmingDirection)
        {
            bool boReturn = true;

            // Gives the sampler 800 ms more before the stability wait, which keeps polling until
            // the tail of LightOutputValues settles or the sampler ends.
            Thread.Sleep(800);

            WaitForLightOutputToStabilise();

            // The sampler is stopped before the list is filtered, so the analysed data no longer
            // grows.
            threadDimmingCurve.Abort();
            List<double> filter_data = new List<double>();
            List<double> final_data = new List<double>();
            FilterNoise(LightOutputValues, ref filter_data, 1, 3);

            // Copies the filtered values so that trimming final_data does not change the
            // filter_data series that is plotted.
            foreach (var item in filter_data)
            {
                final_data.Add(item);
            }

            // An empty final_data is left as it is.
            RemoveStabilisedLightLevels(ref final_data, dimmingDirection);

            // Plot the data
            LightOutputGraphPlotter.dataForPlotting[] series = new LightOutputGraphPlotter.dataForPlotting[3];
            series[0].values = LightOutputValues;
            series[0].labelData = "Raw data";
            series[0].colourData = Color.Red;
            series[0].symbolTypeData = SymbolType.Diamond;


            series[1].values = filter_data;
            series[1].labelData = "Filter data";
            series[1].colourData = Color.Green;
            series[1].symbolTypeData = SymbolType.Plus;

            series[2].values = final_data;
            series[2].labelData = "Final data";
            series[2].colourData = Color.Blue;
            series[2].symbolTypeData = SymbolType.Star;

            switch (dimmingDirection)
            {
                case "increasing":
                    // Only steps in the expected direction go to CheckDimmingCurve; falls and
                    // equal neighbours are skipped here. The first failing step plots the series
                    // and ends the loop with false. If no step moves in the direction, the result
                    // stays true.
                    for (int i = 1; (i < final_data.Count); i++)
                    {
                        if (final_data[i] > final_data[(i - 1)])
                        {
                            boReturn = CheckDimmingCurve(final_data, i);
                            if (!boReturn)
                            {
                                PlotData(fileName, series);
                                break;
                            }
                        }
                    }
                    break;
                case "decreasing":
                    for (int i = 1; (i < final_data.Count); i++)
                    {
                        if (final_data[i] < final_data[(i - 1)])
                        {
                            boReturn = CheckDimmingCurve(final_data, i);
                            if (!boReturn)
                            {
                                PlotData(fileName, series);
                                break;
                            }
                        }
                    }
                    break;
                default:
                    Logger.Instance.Log(Severity.Fatal, typeof(LightMeterDaliBuster).ToString(), "Incorect test implementation !");
                    break;
            }
            // Runs for both outcomes, so a failed curve is plotted here as well as inside the
            // loop.
            PlotData(fileName, series);
            return boReturn;
        }

        /// <summary>
        /// Fails when the step at i is larger than 2*Tolerance (10), or when at least
        /// flatSampleCount (14) neighbouring samples lie within ±Tolerance of finalValues[i].
        /// </summary>
        private bool CheckDimmingCurve(List<double> finalValues, int i)
        {
            bool boReturn = true;
          
            // Tolerance 5 gives a ±5 band (exclusive) for the flat-output search and a maximum
            // step of 10 for the flicker check.
            int Tolerance = 5;
            int currentIndex;
            double minLimit;
            double maxLimit;
            int flatSampleCount = 14;
            int SamplesToVerify;
            currentIndex = 0;

            int NoOfValuesInDirection = 0;
            
            //If the two successive values differ by 10 light output values, then it is flickering in light output 
            if (Math.Abs(finalValues[i - 1] - finalValues[i]) > (2 * Tolerance))
            {
                boReturn = false;
                
                // IndexOf reports the first sample with an equal value, so with repeated values
                // the logged index can be earlier than i.
                Logger.Instance.Log(Severity.Information, typeof(LightMeterDaliBuster).ToString(), "Flickering of light output observed at samples " + finalValues[i].ToString() + " at index "
                                    + finalValues.IndexOf(finalValues[i]).ToString() + " and sample" + finalValues[i - 1].ToString() + " at index " + 
                                    finalValues.IndexOf(finalValues[i - 1]).ToString());
            }
            else
            {
                try
                {
                    // Verify if the value of i currently read from the final values file are successors of the previous read intensity sample
                    // Ex: Say the current one is 19, probably the previous one is 20, allow tolerance
                    minLimit = finalValues[i] - Tolerance;
                    maxLimit = finalValues[i] + Tolerance;

                    // Verify on multiple samples if succesors of the previous intensity are sent
                    NoOfValuesInDirection = 0;
                    // The search starts at 0, so the window begins at the first sample anywhere in
                    // the list that lies within the band. finalValues[i] is itself in the band, so
                    // this index is never -1. For example, the band around 500 is 496 to 504.
                    currentIndex = finalValues.FindIndex(currentIndex, x => ((x > minLimit) && (x < maxLimit)));
                    // Check where the stabilisation occured, in order to make sure that the last points of the final list are read
                    if (currentIndex + flatSampleCount < finalValues.Count)
                    {
                        SamplesToVerify = currentIndex + flatSampleCount;
                    }
                    else
                    {
                        SamplesToVerify = finalValues.Count;
                    }

                    // This loop runs at most flatSampleCount (14) times, so the flat-output
                    // failure is raised only when every inspected sample lies in range.
                    for (int j = currentIndex; j < SamplesToVerify; j++)
                    {
                        // Counts sample j+1 only when it lies in the band. At j+1 == Count,
                        // FindIndex returns -1, so a sample past the end is not counted.
                        if (finalValues.FindIndex((j + 1), x => ((x > minLimit) && (x < maxLimit)))== (j+1))
                        {
                            NoOfValuesInDirection++;
                        }
                    }

                    if (NoOfValuesInDirection >= flatSampleCount)
                    {
                        Logger.Instance.Log(Severity.Error, typeof(LightMeterDaliBuster).ToString(), "Flat light output seen ");
                        boReturn = false;
                    }
                    else
                    {
                        currentIndex = i;
                    }
                }
                catch (Exception exception)
                {
                    // An exception is logged, and boReturn is still true, so the step passes.
                    Logger.Instance.Log(Severity.Fatal, this.ToString(), "Array Bounds Exception" + exception);
                }                
            }
            return boReturn;
        }

        /// <summary>
        /// Hands the file name and the series to LightOutputGraphPlotter.Form1_Load.
        /// </summary>
        private void PlotData(string fileName, LightOutputGraphPlotter.dataForPlotting[] myData)
        {
            LightOutputGraphPlotter plotter = new LightOutputGraphPlotter();
            plotter.Form1_Load(fileName, myData);
        }

        /// <summary>
        /// Body of the sampling thread. The overload check runs once; if the sensor is overloaded,
        /// the thread returns with no samples added.
        /// </summary>
        private void LightOutputMeasurement(Dalibuster2ADCControl lightSensor, int measurementAccuracy)
        {
            bool boReturn = true;
            //check for overload
            boReturn = IsLightSensorOverloaded();
            if (boReturn == true)
            {
                boReturn = false;
                Logger.Instance.Log(Severity.Error, this.ToString(), "Light sensor is in overload condition");
                return;
            }

            boReturn = true;
        // Each valid reading is appended until the first reading of 0 or from 4096 up. Otherwise
        // the loop runs until the thread is aborted.
        do
           {
            double data = lightSensor.ReadADC();
               if ((data == 0) || (data >= 4096))
               {
                  Logger.Instance.Log(Severity.Error, this.ToString(), "Error retrieving relative light output!");
                  boReturn = false;
                }
                else
                {
                    LightOutputValues.Add(data);                   
                }
                Thread.Sleep(measurementAccuracy);
            } while (boReturn == true);
            
        }

        /// <summary>
        /// A true result here means flicker was found, and the data is plotted in both cases.
        /// </summary>
        bool ILightMeter.AnyLightFlickering(string message, string fileName)
        {
            Logger.Instance.Log(Severity.Information, typeof(LightMeterDaliBuster).ToString(), message);
            // The threshold is 2 × 10 = 20. For example, filtered values 1500,1505,1530,1531 fail
            // at the step from 1505 to 1530.
            double Tolerance = 10;
            Thread.Sleep(200);

            // Only a 200 ms wait comes before the sampler is aborted; there is no stability wait
            // as in the dimming check.
            threadDimmingCurve.Abort();
            List<double> filter_data = new List<double>();           
            FilterNoise(LightOutputValues, ref filter_data, 1, 3);

            LightOutputGraphPlotter.dataForPlotting[] series = new LightOutputGraphPlotter.dataForPlotting[2];
            series[0].values = LightOutputValues;
            series[0].labelData = "Raw data";
            series[0].colourData = Color.Red;
            series[0].symbolTypeData = SymbolType.Diamond;

            series[1].values = filter_data;
            series[1].labelData = "Filter data";
            series[1].colourData = Color.Blue;
            series[1].symbolTypeData = SymbolType.Plus;

            //If the two successive values differ by 20 light output values or more, then the test fails
            for (int i = 1; i < filter_data.Count-1; i++)
            {
               // The loop stops at Count-1, so the final pair of filtered values is never
               // compared. With three values, only the first pair is checked.
               if (Math.Abs(filter_data[i-1] - filter_data[i]) >= 2 * Tolerance)
                {
                    PlotData(fileName, series);
                    Logger.Instance.Log(Severity.Error, typeof(LightMeterDaliBuster).ToString(), "Flickering of light output observed at samples " + filter_data[i].ToString() + " at index " + 
                    filter_data.IndexOf(filter_data[i]).ToString() + " and sample" + filter_data[i-1].ToString() + " at index " + filter_data.IndexOf(filter_data[i-1]).ToString());
                    return true;
                }
            }
            PlotData(fileName, series);
            return false;
        }

        /// <summary>
        /// Trims the list in place and always returns true.
        /// </summary>
        private bool RemoveStabilisedLightLevels(ref List<double> light_values_in, string direction)
        {
            bool boReturn = true;
            int maxLightOutputRange;

            if (light_values_in.Count == 0)
            {
                return boReturn;
            }

            //Ignore all the values after the light output has stabilised
            double lastValue = light_values_in[(light_values_in.Count - 1)];
            double firstValue = light_values_in[(0)];

            // Any direction other than "increasing" uses the narrower ±15 band.
            if (direction == "increasing")
            {
                maxLightOutputRange = 70;
            }
            else
            {
                maxLightOutputRange = 15;
            }

            double minLimitFromLast = lastValue - (maxLightOutputRange);
            double maxLimitFromLast = lastValue + (maxLightOutputRange);
            double minLimitFromFirst = firstValue;

            //First read from the end of the list
            int index = light_values_in.FindIndex(x => ((x > minLimitFromLast) && (x < maxLimitFromLast)));
            // The scan runs from the start of the list, and the last value is always in its own
            // band, so index is at least 0. For increasing values 1300,1400,1500,1560,1590,1600,
            // the band is 1530 to 1670, the first hit is 1560 at index 3, and only the 1600 is
            // removed.
            int removeFrom = Math.Min(index + 2, light_values_in.Count);
            light_values_in.RemoveRange(removeFrom, light_values_in.Count - removeFrom);

            //From the start of the list
            int startIndex = light_values_in.FindIndex(y => (y < minLimitFromFirst - 15));
            // Leading samples are cut only when the first value more than 15 below the first
            // sample sits past index 9. The sample just before that drop becomes the new first
            // value. For example, a hit at index 12 removes 11 values.
            if(startIndex > 9)
                light_values_in.RemoveRange(0, startIndex - 1);

            return boReturn;
        }

        /// <summary>
        /// Returns false if the sampling thread ends before the output settles. If the output
        /// never settles this loop waits forever.
        /// </summary>
        private bool WaitForLightOutputToStabilise()
        {
            bool boReturn = false;
            int FlatValues = 0;
             do
            {
               // No differences are counted until the list holds at least 13 samples. After that,
               // each pass inspects the 12 most recent consecutive differences, and Count is
               // reread on every iteration because the sampler keeps appending.
               for (int i = LightOutputValues.Count - 12; (i >= 1) && (i <= LightOutputValues.Count - 1); i++)
               {
                    if (Math.Abs(LightOutputValues[i]- LightOutputValues[i-1]) <= 20)
                    {
                        FlatValues++; 
                    }
                    // Output counts as settled when 10 of those differences are at most 20.
                    if(FlatValues == 10 )
                    {
                        boReturn = true;
                        break;
                    }
                }
                FlatValues = 0;
                // The sampler stops by itself on an invalid reading, and this check ends the wait
                // in that case. Otherwise the loop polls every 1 ms.
                if ((boReturn == false) && !threadDimmingCurve.IsAlive)
                {
                    break;
                }
                Thread.Sleep(1);
            } while (boReturn == false);

            return boReturn;
        }
    }
}
