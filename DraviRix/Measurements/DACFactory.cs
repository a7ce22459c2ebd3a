using System.Collections;
using DraviRix.Utilities;

namespace DraviRix.Measurements
{
	/// <summary>
	/// Summary description for DACFactory.	
	/// </summary>
	public sealed class DACFactory
	{
		// make default constructor private
		private DACFactory()
		{
		}

		// way that we access the singleton...
		public static DACFactory Instance
		{
			get
			{
				// atomic operation...no need to lock
				return instance;  
			}
		}
        
		// The singleton instance of the class
		static readonly DACFactory instance = new DACFactory();

		/// <summary>
		/// Returns a valid IDAC object or null if none known
		/// </summary>
		/// <param name="ResourceDescription"></param>
		/// <returns></returns>
		public IDAC GetIDAC(string ResourceDescription)
		{
			// Only "K8061" yields an object; any other description returns null and is not cached,
			// so each call retries.
			IDAC retVal = null;

			// check if resourcedescription is already in a hash table, if so return it
			// else create it, add it to hash table and return it
			// this is done to prevent rapid deconstruction and construction of DAC with
			// resourcedescription
			if ( !dacs.ContainsKey(ResourceDescription) )
			{
				// create one..make it easy for now....string name could have been used here!
				if ( ResourceDescription == "K8061" )
				{
					retVal = new VellemanK8061();
				}
				
				
				// add to hashtable
				if ( retVal != null )
				{
					// Cached per description, so all callers share one VellemanK8061; the ADC and
					// DIO factories each build their own separate instance.
					dacs.Add(ResourceDescription,retVal);
				}
			}
			else
			{
				// Cast holds because only IDAC instances are ever added here.
				retVal = (IDAC) dacs[ResourceDescription];
			}
			return retVal;
		}

		// list of dacs
		private Hashtable dacs = new System.Collections.Hashtable();

	}
}
