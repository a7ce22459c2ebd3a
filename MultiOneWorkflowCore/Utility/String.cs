using System.IO;

namespace Utility
{
    public static class String
    {
        /// <summary>
        /// A path a file can be saved under on this system: not blank, only characters its paths
        /// allow, and ending in a file name rather than in a folder separator.
        /// </summary>
        public static bool IsValidFilePath(string path) => !string.IsNullOrWhiteSpace(path) && path.IndexOfAny(Path.GetInvalidPathChars()) < 0 && Path.GetFileName(path).Length > 0;

        /// <summary>
        /// "device" becomes "Device"; an empty text stays empty.
        /// </summary>
        public static string ToUpperFirstLetter(string text) => string.IsNullOrEmpty(text) ? text : char.ToUpperInvariant(text[0]) + text.Substring(1);
    }
}
