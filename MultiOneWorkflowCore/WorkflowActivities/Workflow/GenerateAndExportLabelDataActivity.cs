using System.Collections.Generic;
using System.IO;
using ActivitiesInterface;
using FeatureGenerics.ViewModel;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace WorkflowActivities.Workflow
{
    /// <summary>
    /// When label data is asked for, writes the device's label data as CSV into the label data
    /// folder: the device (with its serial number when the unique id is to be included), its
    /// features and, when asked for, the specific label data.
    /// </summary>
    public class GenerateAndExportLabelDataActivity : ActivityBase
    {
        public GenerateAndExportLabelDataActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            Storage.CurrentStep = Step.GenerateAndExportLabelData;
            if (!Storage.LabelDataEnabled)
            {
                return new SuccessPurpose();
            }

            var device = Storage.ReadDevice;
            var data = new List<SerializedFeatureItemData> { DeviceData.Device(device, Storage.LabelPrintingIncludeUniqueIdOfDevice), DeviceData.Features(device) };
            if (Storage.LabelPrintingSpecificData)
            {
                data.Add(DeviceData.Group("Specific label data", DeviceData.Item("Value 1", Storage.SpecificLabelDataValue1), DeviceData.Item("Value 2", Storage.SpecificLabelDataValue2)));
            }

            var file = Path.Combine(Storage.LabelDataLocation, DeviceData.FileName(device));
            return Export(FileFormat.Csv, data, file, Step.ExportLabelDataError, "The label data");
        }
    }
}
