/*
 * Turns a resource description string into a shared IDali instance, with exactly one instance per
 * distinct string. GetIDali first looks in a Hashtable keyed by the full string. On a miss it
 * picks a driver class by prefix, gives it the current cache size plus one as its bus number, and
 * caches it. The DALI_MACRO prefix recurses on the rest of the string and wraps the inner driver.
 * The cache lives in the single static Instance, so every caller gets the same objects for the
 * same strings.
 */
using System;
using System.Collections;
using DraviRix.Generic;
namespace DraviRix.Dali
{
	/// <summary>
	/// A private constructor plus a static readonly instance means the one cache is shared by the
	/// whole process.
	/// </summary>
	public sealed class DaliFactory
	{
		public const string DaliTCPResourceString				= "DALI_TCP"; 
		public const string DaliUsbResourceString				= "DIGIDIM_DALI";  
		public const string DynavisionResourceString			= "DYNA_VISION_DALI"; 
		public const string UsbDynavisionResourceString			= "USB_DYNA_VISION_DALI";
		public const string LichtVisionGatewayResourceString	= "LICHTVISION_GATEWAY";
		public const string Agilent33220ResourceString			= "AGILENT33220"; 
		public const string StubResourceString					= "STUB"; 
		public const string SanityResourceString				= "SANITY_CHECK";
		public const string DaliBuster2ResourceString			= "DALI_BUSTER2";
		public const string DaliBusterAwgResourceString			= "DALI_BUSTER2_AWG";
		public const string DaliSerialTestInterface				= "DALI_SERIAL_TEST";
		public const string DaliMacro							= "DALI_MACRO";
		public const string DaliBmResourceString				= "DALI_BM";

		private DaliFactory()
		{
		}

		public static DaliFactory Instance
		{
			get
			{
				return instance;
			}
		}

		/// <summary>
		/// Strings with no matching prefix return null and are not cached, so a later call with the
		/// same string tries again. Matching is a case-sensitive StartsWith on the whole string.
		/// </summary>
		public IDali GetIDali(string resourceDesc)
		{
			IDali dali = null;

			// Cache lookup uses the exact full string, so "STUB" and "STUB::x" become two separate
			// instances.
			if (!daliBusses.ContainsKey(resourceDesc))
			{
				// The TCP and DynaVision checks stand alone, and the if/else chain only starts at
				// the USB DynaVision check. A TCP or DynaVision match still runs that chain, but
				// none of the chain's prefixes can also match those strings.
				if (resourceDesc.StartsWith(DaliTCPResourceString + "::"))
				{
					dali = new DaliTCP(resourceDesc, daliBusses.Count+1);
				}
				
				if (resourceDesc.StartsWith(DynavisionResourceString + "::" + "COM"))
				{
					dali = new DynaVisionDali(resourceDesc, daliBusses.Count+1);
				}
				
				if (resourceDesc.StartsWith(UsbDynavisionResourceString + "::" + "COM"))
				{
					dali = new UsbDynaVisionDali(resourceDesc, daliBusses.Count+1);
				}
				else if (resourceDesc.StartsWith(LichtVisionGatewayResourceString + "::" + "COM"))
				{
					dali = new LichtVisionGatewayDali(resourceDesc, daliBusses.Count+1);
				}
				else if (resourceDesc.StartsWith(DaliUsbResourceString + "::" + "COM"))
				{
					dali = new DigidimDali(resourceDesc, daliBusses.Count+1);
				}
				else if (resourceDesc.StartsWith(Agilent33220ResourceString))
				{
					dali = new DaliDriverAgilent33220A(resourceDesc, daliBusses.Count+1);
				}
				else if (resourceDesc.StartsWith(StubResourceString))
				{
					// The driver receives the bare constant rather than resourceDesc, but it is
					// cached under the full caller string.
					dali = new DaliStub(StubResourceString, daliBusses.Count+1);
				}
				else if (resourceDesc.StartsWith(SanityResourceString))
				{
					// No bus number is passed, yet the instance still adds to the count used for
					// later bus numbers.
					dali = new DaliSanityCheckStub(resourceDesc);
				}
				else if (resourceDesc.StartsWith(DaliBuster2ResourceString + "::"))
				{
					dali = new DaliBuster2Dali(resourceDesc, daliBusses.Count+1);
				}
				else if (resourceDesc.StartsWith(DaliBusterAwgResourceString + "::"))
				{
					dali = new DaliBuster2AwgDali(resourceDesc, daliBusses.Count+1);
				}
				else if (resourceDesc.StartsWith(DaliBmResourceString + "::" + "COM"))
				{
					dali = new DaliBm(resourceDesc, daliBusses.Count+1);
				}
				else if (resourceDesc.StartsWith(DaliSerialTestInterface + "::"))
				{
					dali = new DaliSerialTestInterface(resourceDesc, daliBusses.Count+1);
				}
				else if (resourceDesc.StartsWith(DaliMacro + "::") && (resourceDesc.Length > (DaliMacro + "::").Length))
				{
					IDali innerDali = GetIDali(resourceDesc.Substring((DaliMacro + "::").Length));
					if (innerDali != null)
					{
						// The inner driver's type chooses the wrapper, so a DaliBuster2 driver
						// keeps its IDaliBuster2Dali members after being wrapped.
						if (innerDali is IDaliBuster2Dali)
						{
							dali = new DaliMacroDaliBuster(innerDali);
						}
						else
						{
							dali = new DaliMacro(innerDali);
						}
					}
				}
				
				if (dali != null)
				{
					daliBusses.Add(resourceDesc, dali);
				}
			}
			else
			{
				// Returns the cached object, so repeated calls share one driver and its bus
				// number.
				dali = (IDali)daliBusses[resourceDesc];
			}

			return dali;
		}

		private static readonly DaliFactory		instance		= new DaliFactory();
		/// <summary>
		/// Maps each full resource string to its IDali. The entry count sets each new driver's bus
		/// number.
		/// </summary>
		private System.Collections.Hashtable	daliBusses	= new System.Collections.Hashtable();
	}

	#region DaliMacroDaliBuster
	/// <summary>
	/// A macro wrapper that also exposes the inner driver's IDaliBuster2Dali members by casting the
	/// base class's wrapped Dali on each access. GetIDali only builds this type when the inner
	/// driver implements IDaliBuster2Dali. Any other inner driver makes the cast return null, and
	/// these getters then throw NullReferenceException.
	/// </summary>
	public class DaliMacroDaliBuster : DaliMacro, IDaliBuster2Dali
	{
		public DaliMacroDaliBuster(IDali dali) : base(dali){}

		#region IDaliBuster2Dali Members
		public int DeviceId { get { return (Dali as IDaliBuster2Dali).DeviceId; } }
		public string LogDirectory { get { return (Dali as IDaliBuster2Dali).LogDirectory; } }
		public bool IsAwg { get { return (Dali as IDaliBuster2Dali).IsAwg; } }
		public string Version { get { return (Dali as IDaliBuster2Dali).Version; } }
		#endregion
	}
	#endregion
}
