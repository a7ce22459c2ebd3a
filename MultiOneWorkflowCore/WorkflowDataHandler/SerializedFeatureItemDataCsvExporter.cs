/*
 * Flattens a tree of feature items into a three-row comma-separated file: item names, then units,
 * then values, each row ending with a trailing separator. Export resets the shared row builders,
 * walks the tree once through the recursive PrepareOuput, and then writes the three rows in order.
 * Every cell passes through Quote, so that text containing a separator, quote or line break stays
 * a single cell.
 */
namespace WorkflowDataHandler
{
    using FeatureGenerics.ViewModel;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    public class SerializedFeatureItemDataCsvExporter : ISerializedFeatureItemDataExporter
    {
        private const string FILE_EXTENSION = ".csv";
        private const char SEPARATOR = ',';
        /// <summary>
        /// These three row builders are instance state filled by PrepareOuput, so overlapping
        /// Export calls on the same instance would mix their rows.
        /// </summary>
        private StringBuilder _nameHeader;
        private StringBuilder _unitHeader;
        private StringBuilder _data;

        public void Export(
            List<SerializedFeatureItemData> serializedFeatureItemDatas,
            string exportFilePath)
        {
            // The extension is always appended, so a path given as "out" is written as "out.csv".
            var file = string.Format("{0}{1}", exportFilePath, FILE_EXTENSION);
            _nameHeader = new StringBuilder(string.Empty);
            _unitHeader = new StringBuilder(string.Empty);
            _data = new StringBuilder(string.Empty);

            this.PrepareOuput(string.Empty, serializedFeatureItemDatas);

            // The append flag is false, so an existing file is overwritten; Encoding.UTF8 also
            // writes a byte order mark.
            using (var outputFileWriter = new StreamWriter(file, false, Encoding.UTF8))
            {
                outputFileWriter.WriteLine(_nameHeader.ToString());
                outputFileWriter.WriteLine(_unitHeader.ToString());
                outputFileWriter.WriteLine(_data.ToString());
                outputFileWriter.Close();
            }
        }

        /// <summary>
        /// A leaf is an item with no child values, and it adds one cell to each row. A branch
        /// recurses into its children, and only a top-level branch's name becomes the prefix. For
        /// example, a top-level item "Power" with a leaf "Level", unit "%" and value "50" gives the
        /// rows `Power,Level,` then `,%,` then `,50,`.
        /// </summary>
        private void PrepareOuput(string prefix, List<SerializedFeatureItemData> serializedFeatureItemDatas)
        {
            foreach (var serializedFeatureItemData in serializedFeatureItemDatas)
            {
                if (serializedFeatureItemData.ItemValues.Count <= 0)
                {
                    if (!string.IsNullOrEmpty(prefix))
                    {
                        // With a prefix, the name takes two cells, prefix and item name, so
                        // units and values get an empty cell under the prefix to stay in line.
                        _nameHeader.Append(Quote(prefix) + SEPARATOR + Quote(serializedFeatureItemData.ItemName) + SEPARATOR);
                        _unitHeader.Append(SEPARATOR);
                        _data.Append(SEPARATOR);
                    }
                    else
                    {
                        _nameHeader.Append(Quote(serializedFeatureItemData.ItemName) + SEPARATOR);
                    }

                    // A null unit becomes an empty cell, so the unit row keeps one cell per leaf.
                    var unit = string.IsNullOrEmpty(serializedFeatureItemData.ItemUnit)
                        ? string.Empty
                        : serializedFeatureItemData.ItemUnit;

                    _unitHeader.Append(Quote(unit) + SEPARATOR);
                    _data.Append(Quote(serializedFeatureItemData.ItemValue) + SEPARATOR);
                }
                else
                {
                    // At depth two or more, the outer prefix is kept and inner branch names are
                    // dropped, so only one prefix level appears in the header.
                    if (!string.IsNullOrEmpty(prefix))
                    {
                        this.PrepareOuput(prefix, serializedFeatureItemData.ItemValues);
                    }
                    else
                    {
                        this.PrepareOuput(serializedFeatureItemData.ItemName, serializedFeatureItemData.ItemValues);
                    }
                }
            }
        }

        /// <summary>
        /// A cell holding the separator, a quote or a line break is put in quotes, with its quotes
        /// doubled, so it stays one cell.
        /// </summary>
        private static string Quote(string text)
        {
            // Null is returned unchanged; the concatenation with the separator then turns it into
            // an empty cell.
            if (text == null || text.IndexOfAny(new[] { SEPARATOR, '"', '\r', '\n' }) < 0)
            {
                return text;
            }

            return "\"" + text.Replace("\"", "\"\"") + "\"";
        }
    }
}
