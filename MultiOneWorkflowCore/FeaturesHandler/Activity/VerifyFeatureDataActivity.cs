/*
 * Compares each feature's bytes on the device, read at its bank, location and length, with its
 * Data. It fails on the first unreadable or differing feature and names its id. It returns success
 * at once when the workflow configuration doesn't ask for write and verify.
 */
using System.Linq;
using ActivitiesInterface;
using Languages.Resources;
using WorkflowActivities;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace FeaturesHandler.Activity
{
    /// <summary>
    /// When the workflow asks to write and verify, reads each written feature back and compares it
    /// with what was written.
    /// </summary>
    public class VerifyFeatureDataActivity : ActivityBase
    {
        public VerifyFeatureDataActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            Storage.CurrentStep = Step.VerifyFeatureData;
            if (!Storage.WorkflowConfiguration.WriteAndVerify)
            {
                return new SuccessPurpose();
            }

            var features = Storage.FeatureConfigFileData.Features;
            // An empty feature list is a failure rather than a pass, so verification never
            // succeeds without checking anything.
            if (features.Count == 0)
            {
                return Fail(Step.VerifyError, ErrorCode.FH_VERIFYFL_NOFEATURES_SINGLE, ComponentStrings.FeaturesHandler_Activity_VerifyFeatureDataActivity_NoFeaturesToVerify);
            }

            foreach (var feature in features)
            {
                var read = ReadDeviceMemory(feature.Bank, feature.Location, feature.Data.Length);
                // SequenceEqual also fails on a length difference, e.g. one byte read back where
                // Data holds two.
                if (read == null || !read.SequenceEqual(feature.Data))
                {
                    return Fail(Step.VerifyError, ErrorCode.FH_E_VERIFYFL, ComponentStrings.FeaturesHandler_Activity_VerifyFeatureDataActivity_VerifyFailure + " " + feature.FeatureId);
                }
            }

            Log(features.Count + " features verified.");
            return new SuccessPurpose();
        }
    }
}
