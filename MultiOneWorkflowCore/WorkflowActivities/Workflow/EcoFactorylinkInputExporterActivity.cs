using System.IO;
using ActivitiesInterface;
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

            var file = Path.Combine(configuration.EcoFactoryLinkOutputLocation, DeviceData.FileName(Storage.ReadDevice) + ".xml");
            return Export(FileFormat.Xml, DeviceData.Of(Storage.ReadDevice), file, Step.EcoFactorylinkExportingDataFailed, "The EcoFactorylink data");
        }
    }
}
