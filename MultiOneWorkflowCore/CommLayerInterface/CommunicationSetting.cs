using System.Collections.Generic;

namespace CommLayerInterface
{
    /// <summary>
    /// The settings tree of a handler: Groups[0].Values[0] is the interface choice, whose Items are
    /// the interfaces; an interface's Items[0] is its port choice, whose Items are the ports found.
    /// An interface without Items is selected by its own name and needs no port.
    /// </summary>
    public class CommunicationSetting
    {
        public SettingGroup[] Groups { get; set; }

        /// <summary>
        /// The ports of the interface choice as (port, interface) pairs.
        /// </summary>
        internal IEnumerable<KeyValuePair<string, string>> Ports()
        {
            foreach (var option in Groups[0].Values[0].Items)
            {
                if (option.Items == null)
                {
                    yield return new KeyValuePair<string, string>(option.Name, option.Name);
                    continue;
                }

                foreach (var port in option.Items[0].Items)
                {
                    yield return new KeyValuePair<string, string>(port.Name, option.Name);
                }
            }
        }
    }

    public class SettingGroup
    {
        public string Name { get; set; }

        public ItemValue[] Values { get; set; }
    }

    public class ItemValue
    {
        public string Name { get; set; }

        /// <summary>
        /// CommunicationSettingsMapper.Choice for a setting whose Items are its options.
        /// </summary>
        public string ItemType { get; set; }

        public ItemValue[] Items { get; set; }
    }

    public static class CommunicationSettingsMapper
    {
        public const string Choice = "Choice";
    }
}
