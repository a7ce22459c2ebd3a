/*
 * Process-wide singleton that turns a resource description string into an IRelay and caches it, so
 * every request with the same string returns the same object. Exact keywords select the
 * user-prompt, stub or K8061 relays, while prefixed strings carry parameters to Phidgets, remote
 * or DALI_BUSTER2 relays.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;


namespace DraviRix.Measurements
{
    /// <summary>
    /// Summary description for RelayFactory.
    /// </summary>
    public sealed class RelayFactory
    {
        /// <summary>
        /// Prefix for remote relays; RelayRemotable strips it plus "::" to find the server address.
        /// </summary>
        public const string RelayRemotableResourceString = "RELAY_REMOTE";

        private static readonly RelayFactory instance = new RelayFactory();
        private Hashtable relays = new Hashtable();

        private RelayFactory()
        {
        }

        public static RelayFactory Instance
        {
            get
            {
                return instance;
            }
        }

        public IRelay GetIRelay(string ResourceDescription)
        {
            IRelay relay = null;

            // Unknown descriptions yield null and are not cached, so a later call with the same
            // string retries construction.
            if (!relays.ContainsKey(ResourceDescription))
            {
                if (ResourceDescription == "USER_INPUT")
                {
                    relay = new RelayUser();
                }
                else if (ResourceDescription == "STUB")
                {
                    relay = new RelayStub();
                }
                else if (ResourceDescription == "K8061")
                {
                    relay = new VellemanK8061();
                }
                else if (ResourceDescription.StartsWith("Phidgets::"))
                {
                    relay = new RelayPhidgets(ResourceDescription);
                }
                else if (ResourceDescription.StartsWith(RelayRemotableResourceString + "::"))
                {
                    relay = new RelayRemotable(ResourceDescription);
                }
                else if (ResourceDescription.StartsWith("DALI_BUSTER2::"))
                {
                    // Takes the last token, or the second-to-last when there are three or more,
                    // strips the brackets and keeps the part before the first comma:
                    // "DALI_BUSTER2::[3,1]" gives 3. Int32.Parse throws on a non-numeric value.
                    Regex regex = new Regex("::");
                    string[] tokens = regex.Split(ResourceDescription);
                    if (tokens.Length > 0)
                    {
                        if (tokens.Length > 2)
                        {
                            relay = new Dalibuster2Relay(Int32.Parse(tokens[tokens.Length - 2].TrimEnd(']').TrimStart('[').Split(',')[0]));
                        }
                        else
                        {
                            relay = new Dalibuster2Relay(Int32.Parse(tokens[tokens.Length - 1].TrimEnd(']').TrimStart('[').Split(',')[0]));
                        }
                    }
                }

                if (relay != null)
                    relays.Add(ResourceDescription, relay);
            }
            else
                relay = (IRelay)relays[ResourceDescription];


            return relay;
        }
    }
}
