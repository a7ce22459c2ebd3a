using System;
using System.IO;
using System.Xml.Serialization;

namespace FileHandler.XML
{
    /// <summary>
    /// Reads and writes objects as XML files. A file that does not hold the expected type makes
    /// Load throw InvalidOperationException; a file that can't be read throws IOException.
    /// </summary>
    public static class XMLHandler
    {
        public static object Load(string path, Type type)
        {
            using (var stream = File.OpenRead(path))
            {
                return new XmlSerializer(type).Deserialize(stream);
            }
        }

        public static void SaveObjectToXml(string path, object value, Type type)
        {
            using (var stream = File.Create(path))
            {
                new XmlSerializer(type).Serialize(stream, value);
            }
        }
    }
}
