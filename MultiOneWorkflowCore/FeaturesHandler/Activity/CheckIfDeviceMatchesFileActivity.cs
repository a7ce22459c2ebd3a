using System.Globalization;
using System.Linq;
using ActivitiesInterface;
using WorkflowActivities;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace FeaturesHandler.Activity
{
    /// <summary>
    /// Checks that the file is meant for this device (its GTIN) and that the device has room for
    /// each feature: the memory bank exists and reaches the feature's last location (location 0x00
    /// of a bank holds its last accessible location).
    /// </summary>
    public class CheckIfDeviceMatchesFileActivity : ActivityBase
    {
        public CheckIfDeviceMatchesFileActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            Storage.CurrentStep = Step.CheckIfFeaturesMatchFile;
            var file = Storage.FeatureConfigFileData;
            var gtin = Storage.ReadDevice.Identity.Gtin.ToString(CultureInfo.InvariantCulture);
            if (!string.IsNullOrEmpty(file.DeviceInfo.Gtin) && file.DeviceInfo.Gtin != gtin)
            {
                var message = "The feature file is meant for GTIN " + file.DeviceInfo.Gtin + ", the device has GTIN " + gtin + ".";
                return Fail(Step.DeviceInfoMismatchError, message, message);
            }

            Storage.UnmappedFeatures = file.Features.Where(feature => !Fits(feature)).ToList();
            if (Storage.UnmappedFeatures.Any())
            {
                var message = "The device has no room for: " + string.Join(", ", Storage.UnmappedFeatures.Select(feature => feature.FeatureId + feature.FeatureIdExtension)) + ".";
                return Fail(Step.FeatureMismatchError, message, message);
            }

            return new SuccessPurpose();
        }

        private bool Fits(Feature feature)
        {
            var lastLocation = ReadDeviceMemory(feature.Bank, 0, 1);
            return lastLocation != null && feature.Location + (feature.Value ?? string.Empty).Length / 2 - 1 <= lastLocation[0];
        }
    }
}
