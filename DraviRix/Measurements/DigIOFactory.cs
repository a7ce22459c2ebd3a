using System.Collections;
using DraviRix.Utilities;

namespace DraviRix.Measurements
{
	/// <summary>
	/// Summary description for DigIOFactory.
	/// </summary>
	public sealed class DigIOFactory
	{
		// make default constructor private
		private DigIOFactory()
		{
		}

		// way that we access the singleton...
		public static DigIOFactory Instance
		{
			get
			{
				// atomic operation...no need to lock
				return instance;  
			}
		}
        
		// The singleton instance of the class
		static readonly DigIOFactory instance = new DigIOFactory();

		/// <summary>
		/// Returns a valid IDigIO object or null if none known
		/// </summary>
		/// <param name="ResourceDescription"></param>
		/// <returns></returns>
		public IDigIO GetIDigIOInterface(string ResourceDescription)
		{
			IDigIO retVal = null;

			// check if resourcedescription is already in a hash table, if so return it
			// else create it, add it to hash table and return it
			// this is done to prevent rapid deconstruction and construction of digital IO with
			// resourcedescription
			if ( !ios.ContainsKey(ResourceDescription) )
			{
				// create one..make it easy for now....string name could have been used here!
				if ( ResourceDescription == "K8061" )
				{
					retVal = new VellemanK8061();
				}
				
				
				// add to hashtable
				if ( retVal != null )
				{
					ios.Add(ResourceDescription,retVal);
				}
			}
			else
			{
				retVal = (IDigIO) ios[ResourceDescription];
			}
			return retVal;
		}

		// list of digital ios
		private Hashtable ios = new System.Collections.Hashtable();
	}
}
