/*
 * Asks the user for a file through the file system service and records the choice in the workflow
 * storage. Only single-shot DALI mode offers workflow files, and there the pick is sorted by
 * extension: .xml becomes a scheduler file, the feature extension a normal configuration, and
 * anything else a block file. Every other mode and protocol combination stores the file as a
 * normal configuration. A cancelled selection changes nothing.
 */
using System.IO;

using ActivitiesInterface;
using FeaturesHandler.Activity;
using MultiOneWorkflowGUI.Models;
using MultiOneWorkflowGUI.Services;
using WorkflowActivities.Storage;
using Languages.Resources;

internal class StorageFileSelector
{
    internal void SelectFileLocation(WorkflowStorage storage, IFileSystemService fileSystemService)
    {
        string filter = string.Format(WorkflowStrings.FileSelectionService_FileSelectionServiceBarcodeFilesFilter, WorkflowStrings.FileSelectionService_FileSelectionServiceFeatureFiles, WorkflowStrings.FileSelectionService_FileSelectionServiceAllFiles);

        if (storage.ConfigurationMode == DeviceConfigurationMode.SingleShot && storage.CommunicationType == CommLayerInterface.CommType.Dali)
        {
            // The workflow-files text fills both the description and the first filter slot here,
            // replacing the barcode feature-file filter.
            filter = string.Format(WorkflowStrings.FileSelectionService_FileSelectionServiceWorkflowFiles, WorkflowStrings.FileSelectionService_FileSelectionServiceWorkflowFiles, WorkflowStrings.FileSelectionService_FileSelectionServiceAllFiles);
        }

        string file = fileSystemService.GetFileLocation(new ApplicationInformation().ApplicationIdentifier, filter);

        // A null path means nothing was chosen; returning here also leaves UserAction unchanged.
        if (file == null)
        {
            return;
        }

        if (storage.ConfigurationMode != DeviceConfigurationMode.SingleShot || storage.CommunicationType != CommLayerInterface.CommType.Dali)
        {
            storage.FileLocation = file;
            storage.ConfigurationType = DeviceConfigurationType.Normal;
        }
        else if (Path.GetExtension(file) == ".xml")
        {
            // Only the scheduler location changes, so FileLocation keeps whatever it held before.
            storage.ConfigurationType = DeviceConfigurationType.Scheduler;
            storage.SingleShotSchedulerFileLocation = file;
        }
        else if (Path.GetExtension(file) == WorkflowStrings.FeatureFileExtension)
        {
            storage.FileLocation = file;
            // Cleared so that a scheduler file picked earlier does not stay active alongside the
            // new feature file.
            storage.SingleShotSchedulerFileLocation = string.Empty;
            storage.ConfigurationType = DeviceConfigurationType.Normal;
        }
        else
        {
            storage.FileLocation = file;
            storage.ConfigurationType = DeviceConfigurationType.BlockFile;
        }

        storage.UserAction = UserAction.Continue;
    }
}
