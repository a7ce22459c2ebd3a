namespace WorkflowDataHandler
{
    public static class SerializedFeatureItemDataExporterFactory
    {
        /// <summary>
        /// Return file exporter instances based on export file format selected
        /// </summary>
        /// <param name="fileFormat">Export file format</param>
        /// <returns>File exporter instance</returns>
        public static ISerializedFeatureItemDataExporter CreateExporter(FileFormat fileFormat)
        {
            // A format with no case here returns null, so callers must handle a null exporter.
            ISerializedFeatureItemDataExporter exporter = null;

            switch (fileFormat)
            {
                case FileFormat.Xml:
                    exporter = new SerializedFeatureItemDataXmlExporter();
                    break;

                case FileFormat.Csv:
                    exporter = new SerializedFeatureItemDataCsvExporter();
                    break;
            }

            return exporter;
        }
    }
}
