using System.Globalization;

namespace Languages
{
    /// <summary>
    /// Helpers for the texts shown to the user.
    /// </summary>
    public static class Languages
    {
        /// <summary>
        /// Puts an error number in front of a message meant for the user. The number is worked
        /// out from the text itself, so the same message always carries the same number and a
        /// text that is only a code still gets one.
        /// </summary>
        public static string PrefixWithErrorNumber(this string text)
        {
            uint hash = 2166136261;
            foreach (char c in text ?? string.Empty)
            {
                hash = (hash ^ c) * 16777619;
            }

            return string.Format(CultureInfo.InvariantCulture, "E{0:D4}: {1}", hash % 10000, text);
        }
    }
}
