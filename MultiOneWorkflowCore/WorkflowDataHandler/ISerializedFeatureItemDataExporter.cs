namespace WorkflowDataHandler
{
    using System.Collections.Generic;
    using FeatureGenerics.ViewModel;

    /// <summary>
    /// Writes feature data read from a device to a file in one format.
    /// </summary>
    public interface ISerializedFeatureItemDataExporter
    {
        void Export(List<SerializedFeatureItemData> serializedFeatureItemDatas, string exportFilePath);
    }
}
