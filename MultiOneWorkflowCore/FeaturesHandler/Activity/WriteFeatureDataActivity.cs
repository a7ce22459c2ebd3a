/*
 * Writes each feature's converted Data to its bank and location, in file order, and stops at the
 * first failed write. Storage.FeaturesWrittenToDevice is replaced at the start and gains each
 * feature only after its write succeeds. After a failure it therefore lists exactly the features
 * written before it.
 */
using System.Collections.Generic;
using ActivitiesInterface;
using Languages.Resources;
using WorkflowActivities;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace FeaturesHandler.Activity
{
    /// <summary>
    /// Writes the features to the device's memory.
    /// </summary>
    public class WriteFeatureDataActivity : ActivityBase
    {
        public WriteFeatureDataActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            Storage.CurrentStep = Step.WriteFeatureData;
            var features = Storage.FeatureConfigFileData.Features;
            // An empty file is refused before the written list is reset, so in that case the list
            // from an earlier run stays.
            if (features.Count == 0)
            {
                return Fail(Step.WriteError, ErrorCode.FH_WRITEFEATURELIST_NOFEATURES, ComponentStrings.FeaturesHandler_Activity_WriteFeatureDataActivity_NoFeaturesToWrite);
            }

            Storage.FeaturesWrittenToDevice = new List<IFeatureInfo>();
            foreach (var feature in features)
            {
                if (!WriteDeviceMemory(feature.Bank, feature.Location, feature.Data))
                {
                    return Fail(Step.WriteError, ErrorCode.FH_READWRITEFEATURELIST_WRITEERROR_SINGLE_MOREINFO, ComponentStrings.FeaturesHandler_Activity_ReadWriteFeatureDataActivity_WriteFailure + " " + feature.FeatureId);
                }

                Storage.FeaturesWrittenToDevice.Add(feature);
            }

            Log(features.Count + " features written.");
            return new SuccessPurpose();
        }
    }
}
