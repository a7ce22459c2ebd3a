/*
 * Converts between objects of any type XmlSerializer can handle and XML strings or files. The file
 * methods only wrap the string methods.
 */
using System.Text;

using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Globalization;

namespace DraviRix.Utilities
{
    public static class XmlStreamer<T>
    {
        public static string ToXml(T instance)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            // Because a StringWriter reports UTF-16, the XML declaration written here names
            // utf-16.
            StringWriter stream = new StringWriter(new StringBuilder(), CultureInfo.InvariantCulture);
            serializer.Serialize(stream, instance);
            return stream.ToString();
        }

        public static void ToXmlFile(T instance, string fileName)
        {
            StreamWriter stream = new StreamWriter(fileName);
            stream.Write(ToXml(instance));
            stream.Close();
        }

        public static T FromXml(string xml)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            XmlTextReader reader = new XmlTextReader(new StringReader(xml));
            // With no resolver, DTDs or external entities referenced in the text are not fetched.
            reader.XmlResolver = null;
            return (T)serializer.Deserialize(reader);
        }

        /// <summary>
        /// Lines are joined with a line feed after each one, so line breaks inside text or attribute
        /// values are kept.
        /// </summary>
        public static T FromXmlFile(string fileName)
        {
            string xml = "";
            using (StreamReader stream = new StreamReader(fileName))
            {
                string str;
                // Reading stops at end of file. An empty file yields an empty string, which
                // Deserialize rejects with an exception.
                while ((str = stream.ReadLine()) != null)
                {
                    xml += str + "\n";
                }
            }

            return FromXml(xml);
        }

    }
}
