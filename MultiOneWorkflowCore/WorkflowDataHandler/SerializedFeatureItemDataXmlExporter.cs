/*
 * Converts a list of SerializedFeatureItemData trees into XML under a "retrievedData" root
 * element, and either saves it to a file or returns the root's child nodes. Each Export overload
 * first calls Initialize, which replaces the shared _document, so each call discards the document
 * built by the previous one. Each top-level item becomes an element, and its ItemValues are walked
 * recursively by CreateXmlFromData, with CleanName turning each item name into an element name.
 * The file overload checks the path before building anything, and ExportLocally writes the
 * finished document.
 */
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using Utility;

namespace WorkflowDataHandler
{
    public class SerializedFeatureItemDataXmlExporter : ISerializedFeatureItemDataExporter
    {
        private XmlDocument _document;

        public void Export(List<SerializedFeatureItemData> serializedFeatureItemDatas, string exportFilePath)
        {
            // The path is checked before Initialize, so an invalid path throws without touching
            // the current _document.
            if (!Utility.String.IsValidFilePath(exportFilePath))
            {
                throw new ArgumentException(Strings.InvalidFilePathMessage);
            }
            Initialize();
            AddDataToXmlDocument(serializedFeatureItemDatas);           
            ExportLocally(exportFilePath);
        }

        public XmlNodeList Export(List<SerializedFeatureItemData> serializedFeatureItemDatas)
        {
            Initialize();
            XmlNode root = _document.CreateElement("retrievedData");
            _document.AppendChild(root);

            XmlNode node = null;
            foreach(SerializedFeatureItemData item in serializedFeatureItemDatas)
            {
                node = _document.CreateElement(CleanName(item.ItemName));
                foreach(var singleItem in item.ItemValues)
                {
                    XmlNode childNode = _document.CreateElement(CleanName(singleItem.ItemName));
                    node.AppendChild(CreateXmlFromData(_document, childNode, singleItem));
                }
                root.AppendChild(node);
            }
            // The returned nodes still belong to _document, which the next Export call replaces
            // with a new document.
            return root.ChildNodes;
        }


        private void Initialize()
        {
            _document = new XmlDocument();
        }

        private void AddDataToXmlDocument(List<SerializedFeatureItemData> data)
        {
            XmlNode node = null;
            var root = _document.CreateElement("retrievedData");
            _document.AppendChild(root);
            foreach (var item in data)
            {
                node = _document.CreateElement(CleanName(item.ItemName));
                foreach(var singleItem in item.ItemValues)
                {
                    XmlNode childNode = _document.CreateElement(CleanName(singleItem.ItemName));
                    node.AppendChild(CreateXmlFromData(_document, childNode, singleItem));
                }
                root.AppendChild(node);
            }
        }

        /// <summary>
        /// Recursive: an item with child values becomes an element holding one element per child,
        /// and a leaf becomes an element whose text is its ItemValue with trailing NUL characters
        /// removed, so "abc\0\0" gives "abc".
        /// </summary>
        private XmlNode CreateXmlFromData(XmlDocument document, XmlNode nodeToExtend, SerializedFeatureItemData data)
        {
            XmlNode newNode;
            if (data.ItemValues.Count > 0)
            {
                
                newNode = document.CreateElement(CleanName(data.ItemName));

                foreach (var item in data.ItemValues)
                {
                    XmlNode node = document.CreateElement(CleanName(item.ItemName));
                    newNode.AppendChild(CreateXmlFromData(document, node, item));
                }
                nodeToExtend.AppendChild(newNode);
            }
            else
            {
                 newNode = document.CreateElement(CleanName(data.ItemName));
                 newNode.InnerText = data.ItemValue.TrimEnd('\0');
                 nodeToExtend.AppendChild(newNode);
            }

            return newNode;
        }

        private void ExportLocally(string exportFilePath)
        {

            // A path without an extension gets ".xml" appended, so "out/report" is saved as
            // "out/report.xml".
            if (string.IsNullOrEmpty(Path.GetExtension(exportFilePath)))
            {
                exportFilePath = exportFilePath + ".xml";
            }

            string directory = Path.GetDirectoryName(exportFilePath);
            // A bare file name yields an empty directory, so no folder is created and the file is
            // saved relative to the current directory.
            if (!string.IsNullOrEmpty(directory))
            {
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }
            }
            _document.Save(exportFilePath);
        }
        
        private string CleanName(string name)
        {
            // Spaces become underscores so that the split below treats them as word breaks, for
            // example "device name" splits into "device" and "name".
            if (name.Contains(" "))
            {
                name = name.Replace(" ", "_");
            }
            if (name.StartsWith("is"))
            {
                name = "is" + name.Remove(0,2);
            }

            string[] words = name.Split('_');
            int wordIndex = 0;
            StringBuilder cleanName = new StringBuilder(string.Empty);
            while (wordIndex < words.Length)
            {
                string word = words[wordIndex];
                // When the name does not start with a digit, each word is passed through
                // Utility.String.ToUpperFirstLetter before the words are joined without
                // separators.
                if (!string.IsNullOrEmpty(name))
                {
                    if (!char.IsDigit(name[0]))
                    {
                        word = Utility.String.ToUpperFirstLetter(word);
                    }
                    cleanName.Append(word);
                }
                wordIndex += 1;
            }

            // An XML element name cannot start with a digit, so XmlConvert.EncodeName escapes it,
            // for example "1st" becomes "_x0031_st".
            if (cleanName.Length > 0 && char.IsDigit(cleanName[0]))
            {
                return XmlConvert.EncodeName(cleanName.ToString());
            }
            return cleanName.ToString();
        }

       
    }
}
