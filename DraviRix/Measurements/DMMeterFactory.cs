using System;
using System.Collections;
using DraviRix.Utilities;
using DraviRix.Generic;

namespace DraviRix.Measurements
{
	/// <summary>
	/// Summary description for DMMeterFactory.
	/// </summary>
	public sealed class DMMeterFactory
	{
		/// <summary>
		/// string that indicates resource on which FLUKE 45 is connected 
		/// </summary>
		public const string DMMFluke45ResourceString = "FLUKE45";

		// make default constructor private
		private  DMMeterFactory()
		{
		}
        
		// way that we access the singleton...
		public static DMMeterFactory Instance
		{
			get
			{
				return instance;  
			}
		}
        
		// The singleton instance of the Factory
		static readonly DMMeterFactory instance = new DMMeterFactory();

		/// <summary>
		/// Mehtod to get interface to DMM
		/// </summary>
		/// <param name="resourceDesc"></param>
		/// <returns></returns>
		public IDMMeter GetIDMMeter(string resourceDesc)
		{
			// USER_INPUT gives a prompt-based meter, and "FLUKE45::COMn" gives a serial meter;
			// anything else returns null and is not cached.
			IDMMeter retVal =null;

			// check if resourcedescription is already in a hash table, if so return it
			// else create it, add it to hash table and return it
			// this is done to prevent rapid deconstruction and construction of DMM with
			// resourcedescription
			if ( !DMMeters.ContainsKey(resourceDesc) )
			{
				// create one..make it easy for now....string name could have been used here!
				if ( resourceDesc == "USER_INPUT" )
				{
					retVal = new DMMeterUser();
				}
				// on which port is DMM connected
				if ( resourceDesc.StartsWith(DMMFluke45ResourceString+"::COM"))
				{
					retVal = new DMMeterFluke45(resourceDesc);
				}
				
				// add to hashtable
				if ( retVal != null )
				{
					DMMeters.Add(resourceDesc,retVal);
				}
			}
			else
			{
				retVal = (IDMMeter) DMMeters[resourceDesc];
			}
			return retVal;
		}

		// list of dmmeters
		private Hashtable DMMeters = new System.Collections.Hashtable();
	}
}
