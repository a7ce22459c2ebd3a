using System.Collections;
using DraviRix.Utilities;

namespace DraviRix.Measurements
{
	/// <summary>
	/// Summary description for ADCFactory.	
	/// </summary>
	public sealed class ADCFactory
	{
		// make default constructor private
		private ADCFactory()
		{
		}

		// way that we access the singleton...
		public static ADCFactory Instance
		{
			get
			{
				// atomic operation...no need to lock
				return instance;  
			}
		}
        
		// The singleton instance of the class
		static readonly ADCFactory instance = new ADCFactory();

		/// <summary>
		/// Returns a valid IADC object or null if none known
		/// </summary>
		/// <param name="ResourceDescription"></param>
		/// <returns></returns>
		public IADC GetIADC(string ResourceDescription)
		{
			// Only "K8061" yields an object; any other description returns null and nothing is
			// cached, so a later call with it tries again.
			IADC retVal = null;

			// check if resourcedescription is already in a hash table, if so return it
			// else create it, add it to hash table and return it
			// this is done to prevent rapid deconstruction and construction of ADC with
			// resourcedescription
			if ( !adcs.ContainsKey(ResourceDescription) )
			{
				// create one..make it easy for now....string name could have been used here!
				if ( ResourceDescription == "K8061" )
				{
					retVal = new VellemanK8061();
				}
				
				// add to hashtable
				if ( retVal != null )
				{
					// Cached per description string, so every caller asking for "K8061" shares one
					// VellemanK8061 rather than building a new one each time.
					adcs.Add(ResourceDescription,retVal);
				}
			}
			else
			{
				// Cast cannot fail because only IADC instances are ever added to this table.
				retVal = (IADC) adcs[ResourceDescription];
			}
			return retVal;
		}

		// list of adcs
		private Hashtable adcs = new System.Collections.Hashtable();

	}
}
