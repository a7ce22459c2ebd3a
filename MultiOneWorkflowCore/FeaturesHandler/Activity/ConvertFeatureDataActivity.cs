/*
 * Converts each feature's hexadecimal Value into its Data bytes, two characters per byte. It stops
 * at the first feature whose text isn't a whole number of hex bytes; features converted before
 * that failure keep their new Data.
 */
using System;
using System.Globalization;
using ActivitiesInterface;
using WorkflowActivities;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace FeaturesHandler.Activity
{
    /// <summary>
    /// Turns the hexadecimal value of each feature of the file into the bytes to write.
    /// </summary>
    public class ConvertFeatureDataActivity : ActivityBase
    {
        public ConvertFeatureDataActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            Storage.CurrentStep = Step.ConvertingFeatureData;
            foreach (var feature in Storage.FeatureConfigFileData.Features)
            {
                var value = feature.Value ?? string.Empty;
                // Integer division drops an odd last character, e.g. "ABC" gives one byte from
                // "AB"; the length check below then rejects it.
                var data = new byte[value.Length / 2];
                for (int i = 0; i < data.Length; i++)
                {
                    if (!byte.TryParse(value.Substring(2 * i, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out data[i]))
                    {
                        data = null;
                        break;
                    }
                }

                // Rejects a parse error, a null or empty value (zero bytes) and an odd length,
                // e.g. "0" or "02B".
                if (data == null || data.Length == 0 || value.Length % 2 != 0)
                {
                    var message = "The value of feature " + feature.FeatureId + " is not hexadecimal bytes: " + value;
                    return Fail(Step.ConvertFeatureDataError, message, message);
                }

                feature.Data = data;
            }

            return new SuccessPurpose();
        }
    }
}
