using System;
using System.Collections.Generic;
using System.IO;
using ActivitiesInterface;
using FeatureGenerics.ViewModel;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace WorkflowActivities.Workflow
{
    /// <summary>
    /// When the workflow file names an EcoFactorylink output folder, exports the written device
    /// there as XML (its identity and the features read back), named by GTIN and serial number.
    /// </summary>
    public class EcoFactorylinkInputExporterActivity : ActivityBase
    {
        public EcoFactorylinkInputExporterActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            Storage.CurrentStep = Step.EcoFactorylinkStartGeneratingExportData;
            var configuration = Storage.WorkflowConfiguration;
            if (!configuration.EcoFactoryLinkEnabled)
            {
                return new SuccessPurpose();
            }

            var data = new List<SerializedFeatureItemData> { DeviceData.Device(Storage.ReadDevice, true), DeviceData.Features(Storage.ReadDevice) };
            var file = Path.Combine(configuration.EcoFactoryLinkOutputLocation, DeviceData.FileName(Storage.ReadDevice) + ".xml");
            try
            {
                SerializedFeatureItemDataExporterFactory.CreateExporter(FileFormat.Xml).Export(data, file);
            }
            catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException || exception is ArgumentException)
            {
                return Fail(Step.EcoFactorylinkExportingDataFailed, exception.Message, "The EcoFactorylink data cannot be written: " + exception.Message);
            }

            Log("EcoFactorylink data written to " + file + ".");
            return new SuccessPurpose();
        }
    }
}
