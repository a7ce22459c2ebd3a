/*
 * Writes the identified device and its read-back features as XML to the CityTouch viewmodels
 * location, passing Export the CityTouchClientSerializationError step for a failed write; with no
 * location set, the step ends with Success and writes nothing.
 */
using ActivitiesInterface;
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
            // A null location and an empty one both count as none.
            if (string.IsNullOrEmpty(location))
            {
                return new SuccessPurpose();
            }

            return Export(FileFormat.Xml, DeviceData.Of(Storage.ReadDevice), location, Step.CityTouchClientSerializationError, "The CityTouch data");
        }
    }
}
