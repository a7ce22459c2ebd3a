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
    /// When a location is given, writes the device and its features for CityTouch there as XML.
    /// </summary>
    public class CityTouchClientSerializeViewmodelsActivity : ActivityBase
    {
        public CityTouchClientSerializeViewmodelsActivity(WorkflowStorage storage, bool waitForUserInput)
            : base(storage, waitForUserInput)
        {
        }

        protected override object Execute()
        {
            Storage.CurrentStep = Step.CityTouchClientSerializeViewModelData;
            var location = Storage.CityTouchClientSerializedViewmodelsLocation;
            if (string.IsNullOrEmpty(location))
            {
                return new SuccessPurpose();
            }

            var data = new List<SerializedFeatureItemData> { DeviceData.Device(Storage.ReadDevice, true), DeviceData.Features(Storage.ReadDevice) };
            try
            {
                SerializedFeatureItemDataExporterFactory.CreateExporter(FileFormat.Xml).Export(data, location);
            }
            catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException || exception is ArgumentException)
            {
                return Fail(Step.CityTouchClientSerializationError, exception.Message, "The CityTouch data cannot be written: " + exception.Message);
            }

            Log("CityTouch data written to " + location + ".");
            return new SuccessPurpose();
        }
    }
}
