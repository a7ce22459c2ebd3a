/*
 * Reads back every feature of the loaded file from the device, at the same bank, location and
 * length as its converted Data. The results are stored as new Feature objects in the identified
 * device's list.
 */
using System;
using ActivitiesInterface;
using WorkflowActivities;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace FeaturesHandler.Activity
{
    /// <summary>
    /// Reads the features of the file back from the device into the identified device's features.
    /// </summary>
    public class ReadFeatureDataActivity : ActivityBase
    {
        public ReadFeatureDataActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            Storage.CurrentStep = Step.ReadFeatureData;
            // Cleared first, so after a failed read the list holds only the features read before
            // it.
            Storage.ReadDevice.Features.Clear();
            foreach (var feature in Storage.FeatureConfigFileData.Features)
            {
                // The length comes from Data, so ConvertFeatureData must have run before this
                // step.
                var data = ReadDeviceMemory(feature.Bank, feature.Location, feature.Data.Length);
                if (data == null)
                {
                    var message = "Feature " + feature.FeatureId + " cannot be read from the device.";
                    return Fail(Step.ReadError, message, message);
                }

                // Value is rebuilt as uppercase hex without separators, the same form as in the
                // file: bytes 02 BC give "02-BC", then "02BC".
                Storage.ReadDevice.Features.Add(new Feature
                {
                    FeatureId = feature.FeatureId,
                    FeatureIdExtension = feature.FeatureIdExtension,
                    Bank = feature.Bank,
                    Location = feature.Location,
                    Value = BitConverter.ToString(data).Replace("-", string.Empty),
                    Data = data,
                });
            }

            return new SuccessPurpose();
        }
    }
}
