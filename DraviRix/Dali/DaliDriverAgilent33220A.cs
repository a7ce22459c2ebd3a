/*
 * Adapts one DALI resource description and a bus number to both IDali and IBus, and logs an Info
 * entry when it is created. The constructor stores both values, and the explicit
 * ResourceDescription and BusId getters return them unchanged. RunDiagnostics returns a fixed
 * result without reading any device.
 */
using System;
using DraviRix.Generic;
using DraviRix.Utilities;
namespace DraviRix.Dali
{
	public class DaliDriverAgilent33220A : IDali, IBus
	{
		/// <summary>
		/// The factory passes the full resource string, which starts with "AGILENT33220". It also
		/// passes the cache size plus one as busId, so the first bus made by an empty factory gets
		/// 1.
		/// </summary>
		public DaliDriverAgilent33220A(string resourceDescription, int busId)
		{
			this.resourceDescription = resourceDescription;
			this.busId = busId;
			// ToString is not overridden in this class, so the log source is the type's full name.
			Logger.Instance.Log(Severity.Info, ToString(), "Creating a " + GetType().ToString() + " DALI adaptor");
		}
		DaliResults IDali.Write(byte address, byte[] command, bool sendTwice)
		{
			throw new NotImplementedException();
		}
		DaliResults IDali.Read(ref byte data)
		{
			throw new NotImplementedException();
		}

		short IDali.V_High
		{
			get
			{
				throw new NotImplementedException();
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		short IDali.V_Low
		{
			get
			{
				throw new NotImplementedException();
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		byte IDali.RiseTime
		{
			get
			{
				throw new NotImplementedException();
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		byte IDali.FallTime
		{
			get
			{
				throw new NotImplementedException();
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		ushort IDali.HighTime
		{
			get
			{
				throw new NotImplementedException();
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		ushort IDali.LowTime
		{
			get
			{
				throw new NotImplementedException();
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		ushort IDali.postTxDelay
		{
			get
			{
				throw new NotImplementedException();
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		uint IDali.SendTwiceTime 
		{
			get
			{
				throw new NotImplementedException();
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Returns exactly the string given to the constructor, including the prefix and anything
		/// after it.
		/// </summary>
		string IDali.ResourceDescription
		{
			get 
			{
				return resourceDescription;
			}
		}

		/// <summary>
		/// Fixed at construction and never changed afterwards.
		/// </summary>
		int IBus.BusId
		{ 
			get 
			{
				return busId;
			}
		}

		string IBus.Name
		{ 
			get 
			{
				throw new NotImplementedException();
			}
		}

		BusTypes IBus.BusType
		{ 
			get 
			{
				throw new NotImplementedException();
			}
		}

		BusStatus IBus.BusStatus
		{ 
			get 
			{
				throw new NotImplementedException();
			}
		}

		BusResults IBus.Start()
		{
			throw new NotImplementedException();
		}

		BusResults IBus.Stop()
		{
			throw new NotImplementedException();
		}
		public bool CheckProperties()
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// The result is the same on every call: diag is set to 0 and true is returned, whatever
		/// state the instrument is in.
		/// </summary>
		public bool RunDiagnostics(out byte diag)
		{
			diag = 0;
			return true;
		}

		private int busId;
		private string resourceDescription = "";
	}
}
