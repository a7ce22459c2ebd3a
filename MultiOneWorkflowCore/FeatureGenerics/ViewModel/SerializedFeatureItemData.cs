using System.Collections.Generic;

namespace FeatureGenerics.ViewModel
{
    /// <summary>
    /// A feature value read from a device, as a tree: a leaf holds a value with its unit, an inner
    /// item holds the items below it.
    /// </summary>
    public class SerializedFeatureItemData
    {
        public string ItemName { get; set; }

        public string ItemUnit { get; set; }

        public string ItemValue { get; set; }

        public List<SerializedFeatureItemData> ItemValues { get; set; } = new List<SerializedFeatureItemData>();
    }
}
