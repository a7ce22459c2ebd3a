/*
 * Loads the feature file at Storage.FileLocation into Storage.FeatureConfigFileData, after first
 * waiting for the user to choose it when the activity is set to wait. Read and format errors
 * become a file-error failure naming the path, and the stored data is null after such a failure.
 */
using System;
using System.IO;
using ActivitiesInterface;
using FileHandler.XML;
using WorkflowActivities;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace FeaturesHandler.Activity
{
    /// <summary>
    /// Reads the feature file the storage names. In the desktop program the user chooses it first,
    /// on the start page (StorageFileSelector sets it and continues).
    /// </summary>
    public class OpenFileActivity : ActivityBase
    {
        public OpenFileActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            if (WaitForUserInput)
            {
                // Any outcome other than success from the wait is returned as this step's result,
                // and no file is read.
                var chosen = PurposeOf(WaitForUserAction(Step.SelectFile));
                if (!(chosen is SuccessPurpose))
                {
                    return chosen;
                }
            }

            Storage.CurrentStep = Step.ReadFileContents;
            // Cleared first so that a failed load leaves no data from an earlier file behind.
            Storage.FeatureConfigFileData = null;
            try
            {
                Storage.FeatureConfigFileData = (FeatureConfigFileData)XMLHandler.Load(Storage.FileLocation, typeof(FeatureConfigFileData));
            }
            catch (Exception exception) when (exception is IOException || exception is InvalidOperationException || exception is ArgumentException || exception is UnauthorizedAccessException)
            {
                // Only I/O, access, path and XML-format errors become a failure here; any other
                // exception leaves this method.
                return Fail(Step.FileError, "The feature file " + Storage.FileLocation + " cannot be read: " + exception.Message, "The feature file " + Storage.FileLocation + " cannot be read: " + exception.Message);
            }

            Log("Feature file " + Storage.FileLocation + " read: " + Storage.FeatureConfigFileData.Features.Count + " features.");
            return new SuccessPurpose();
        }
    }
}
