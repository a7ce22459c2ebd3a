using System;
using System.Collections;

using DraviRix.Utilities;
using DraviRix.Generic;

namespace DraviRix.Measurements
{
	/// <summary>
	/// Singleton for ILightMeter construction
	/// </summary>
	public sealed class LightMeterFactory
	{
		private static readonly LightMeterFactory instance = new LightMeterFactory();

		/// <summary>
		/// Empty private constructor so it appears private to the outside world
		/// </summary>
		private LightMeterFactory()
		{
		}

		// map resource descr to LightMeter object
		private Hashtable LightMeters = new Hashtable();

		/// <summary>
		/// A single instance is created eagerly by the static initialiser.
		/// </summary>
		public static LightMeterFactory Instance 
		{
			get
			{
				return instance;
			}
		}

		/// <summary>
		/// Caches one meter per exact description string. Descriptions it does not recognise return
		/// null and are not cached, so they are checked again on every call.
		/// </summary>
		public ILightMeter GetILightMeter(string resourceDesc)
		{
			ILightMeter lightMeter = null;
			if (! LightMeters.ContainsKey(resourceDesc))
			{

				if (resourceDesc == "USER_INPUT")
				{
					lightMeter = new LightMeterUser();
				}

				if(resourceDesc == "COLORIMETER")
				{
					lightMeter = new LightMeterColorimeter();
				}

				// Matching on the "DALI_BUSTER2::" prefix lets each device number get its own
				// cached meter.
				if(resourceDesc.StartsWith("DALI_BUSTER2::"))
				{
					lightMeter = new LightMeterDaliBuster(resourceDesc);
				}

				if (lightMeter != null)
				{
					LightMeters.Add(resourceDesc, lightMeter);
				}

			}
			else
			{
				lightMeter = (ILightMeter) LightMeters[resourceDesc];
			}

			return lightMeter;
		}
	}
}
