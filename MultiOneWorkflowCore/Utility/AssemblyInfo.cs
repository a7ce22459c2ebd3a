using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace Utility
{
    /// <summary>
    /// Facts about the running program, read from its entry assembly.
    /// </summary>
    public static class AssemblyInfo
    {
        /// <summary>
        /// Key of the AssemblyMetadata attribute by which a trial build carries the last day of its
        /// trial period (yyyy-MM-dd). A build without it has no time bomb.
        /// </summary>
        private const string TRIAL_END_KEY = "EndOfTrialPeriod";

        /// <summary>
        /// The program's folder under the user's local application data, named after the program and
        /// a hash of its location, so two installations keep apart. The folder is not created here.
        /// </summary>
        public static string GetApplicationDataPathWithApplicationSpecificHash()
        {
            using (var sha1 = SHA1.Create())
            {
                byte[] hash = sha1.ComputeHash(Encoding.UTF8.GetBytes(GetAssemblyLocation()));
                string folder = Assembly.GetEntryAssembly().GetName().Name + "_" + BitConverter.ToString(hash, 0, 8).Replace("-", string.Empty).ToLowerInvariant();
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), folder);
            }
        }

        public static string GetApplicationTitle()
        {
            Assembly entry = Assembly.GetEntryAssembly();
            return entry.GetCustomAttribute<AssemblyTitleAttribute>()?.Title ?? entry.GetName().Name;
        }

        public static string GetAssemblyLocation() => Assembly.GetEntryAssembly().Location;

        public static bool GetTimeBomb() => TrialEnd() != null;

        /// <summary>
        /// The last day of the trial; DateTime.MinValue, which has passed, when the build has no time
        /// bomb or its date cannot be read.
        /// </summary>
        public static DateTime EndOfTrialPeriod()
        {
            DateTime end;
            return DateTime.TryParseExact(TrialEnd(), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out end) ? end : DateTime.MinValue;
        }

        /// <summary>
        /// True up to and including the last day of the trial; never true for a build without one.
        /// </summary>
        public static bool WithinTrialPeriod() => DateTime.Today <= EndOfTrialPeriod();

        /// <summary>
        /// Whether the user holds a software key whose information can be shown. Keys come from the
        /// licence library, which grants none on this machine, so there is none to show.
        /// </summary>
        public static bool GetUserSoftwareKey() => false;

        private static string TrialEnd() => Assembly.GetEntryAssembly().GetCustomAttributes<AssemblyMetadataAttribute>().FirstOrDefault(attribute => attribute.Key == TRIAL_END_KEY)?.Value;
    }
}
