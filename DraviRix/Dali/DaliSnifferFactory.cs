using System;

namespace DraviRix.Dali
{
    /// <summary>
    /// Factory class to create IDaliSniffers (singleton)
    /// </summary>
    public sealed class DaliSnifferFactory
    {

        /// <summary>
        /// constant to build a Lichtvision sniffer resource string
        /// </summary>
        public const string LichtVisionSnifferResourceString = "LICHTVISION_SNIFFER";

        /// <summary>
        /// Built eagerly by the static initialiser, so every caller shares one instance and one
        /// sniffer table.
        /// </summary>
        private static readonly DaliSnifferFactory instance = new DaliSnifferFactory();

        public static DaliSnifferFactory Instance
        {
            get
            {
                return instance;
            }
        }

        private DaliSnifferFactory()
        {
        }

        /// <summary>
        /// a hash table
        /// first value is the resource string
        /// second value is the IDaliSniffer implementation
        /// </summary>
        private System.Collections.Hashtable sniffers = new System.Collections.Hashtable();

        /// <summary>
        /// Creates an IDaliSniffer from the indicated resource string
        /// If the sniffer already exists, a reference to the existing sniffer is returned
        /// This method provides a handle to an IDaliSniffer based on resource descriptions
        /// </summary>
        /// <param name="resourceDesc">
        /// is a NI VISA like resource string
        /// </param>
        public IDaliSniffer GetIDaliSniffer(string resourceDesc)
        {
            // Stays null for any resource string that is not a LICHTVISION_SNIFFER COM port, and
            // such strings are never cached.
            IDaliSniffer sniffer = null;

            if (false == sniffers.ContainsKey(resourceDesc))
            {
                // create the dali sniffer
                if (resourceDesc.StartsWith(LichtVisionSnifferResourceString + "::COM"))
                {
                    string prefix = LichtVisionSnifferResourceString + "::";

                    // Passes only the text after the last "LICHTVISION_SNIFFER::", e.g. "COM4".
                    sniffer = new LichtVisionDaliSniffer(resourceDesc.Substring(resourceDesc.LastIndexOf(prefix) + prefix.Length));
                }

                if (null != sniffer)
                {
                    // Caches the sniffer so that later calls with the same string get the same
                    // object rather than a second one on the same port.
                    sniffers.Add(resourceDesc, sniffer);
                }

            }
            else
            {
                sniffer = (IDaliSniffer)sniffers[resourceDesc];
            }
            return sniffer;
        }
    }
}
