using System;
using System.Text.RegularExpressions;
using DraviRix.Generic;
using System.IO.Ports;
using System.Threading;
using System.Globalization;


namespace DraviRix.Measurements
{
	/// <summary>
	/// Fluke 45 DMMeter interface implementation
	/// </summary>
	internal class DMMeterFluke45 : IDMMeter
	{
		protected SerialPort serialPort = new SerialPort();
		/// <summary>
		/// These fields hold the port name, start flag and receive buffer of this instance.
		/// </summary>
		private int nrMeasurements=0;
		private bool Started=false;
		private string  serialPortNameStr="";
		private string serialReadStr="";
		
        private CultureInfo EnUsCultureInfo = new CultureInfo("en-US");
        public DMMeterFluke45(string resourceDescription)
		{
			// set instrument
			string separator = DMMeterFactory.DMMFluke45ResourceString + "::";
			// Takes the text after the last "FLUKE45::", for example "FLUKE45::COM3" gives "COM3".
			serialPortNameStr = resourceDescription.Substring(resourceDescription.LastIndexOf(separator)+separator.Length);
			Logger.Instance.Log(Severity.INFO,ToString(),"Creating an " + GetType().ToString()+ " DMMeter interface "+"on "+ serialPortNameStr);
		}
		
		#region IDMMeter implementation
		private bool Start()
		{
			// check
			if ( !Started )
			{
				// assume success
				bool failed=false; 

				// reset nr measurements
				nrMeasurements=0;

				// connect to comport, setup and send init command
				try
				{
					// open comport
					serialPort.BaudRate = 9600;
					serialPort.PortName=serialPortNameStr;
					serialPort.Parity=Parity.None;
					serialPort.DataBits=8;
					serialPort.StopBits=StopBits.One;
					// Hooked on every start attempt, so after a Stop and Start the handler runs
					// more than once and received text is appended twice.
					serialPort.DataReceived+=new SerialDataReceivedEventHandler(SerialDataReceived);
					if (!serialPort.IsOpen)
					{
						serialPort.Open();
					}
					serialPort.WriteLine("*RST; RATE S; RANGE 1; TRIGGER 1");

				}
				catch (Exception e)
				{
					// flag failure...somewhere exception occured
					failed=true;
					// Other exception types also mark a failed start but are not logged.
					if ( e is System.IO.IOException )
					{
						Logger.Instance.Log(Severity.ERROR,ToString(),"Error opening comport: "+ serialPortNameStr+" for DMMeter interface");
					}
				}
				// done
				Started = !failed;
			}
			return Started;
		}

		private bool Stop()
		{
			// check
			if ( Started )
			{
				// dis-connect
				serialPort.Close();
				// set state
				Started=false;
			}
			return Started;
		}

		#region private identifiers

		private bool HandleDMMReadOut(int type, ref double value)
		{
			string sendCommand = "";
			Match m; 

			bool retVal=false;
			// Cleared before the query, so only the reply to this command is parsed.
			serialReadStr ="";
			serialPort.DiscardInBuffer();
			// based on command to be send..action accordingly
			switch ( type )
			{
				case 0:
					// DC voltage
					sendCommand = "RATE S; RANGE 1; VDC; *TRG; VAL1?";
					serialPort.WriteLine(sendCommand);
					break;
				case 1:
					// DC current
					sendCommand = "RATE S; RANGE 1; ADC; *TRG; VAL1?";
					serialPort.WriteLine(sendCommand);
					break;
			}

			// start timer
			DateTime StartTime = DateTime.Now;
			TimeSpan elapsedTime;
			do 
			{
				// read
				Regex r = new Regex("(.*)\r\n(.>)\r\n");
				m = r.Match(serialReadStr);
				if ( m.Success ) 
				{
					// +1E+9 and -1E+9 are rejected as values even though the regex matched.
					if ( ( m.Groups[2].ToString() == "=>" )
						&&(m.Groups[1].ToString() != "+1E+9")
						&&(m.Groups[1].ToString() != "-1E+9")
					)
					{
						// get value
						value = double.Parse(m.Groups[1].ToString(),NumberStyles.Float,EnUsCultureInfo);
						nrMeasurements++;
						retVal=true;
					}
				}
				// wait a while
				Thread.Sleep(100);
				// get difference between start of measurement and end of measurement
				elapsedTime = DateTime.Now - StartTime;
			}
			// and keep reading current value until a correct value comes in, or measurement fails
			while ( ( elapsedTime.Seconds <= 4) && !m.Success );
			
			return retVal;
		}

		private void SerialDataReceived(object sender, SerialDataReceivedEventArgs e)
		{
			serialReadStr += this.serialPort.ReadExisting();
		}

		private DMMeterResult ActualValue()
		{
			// Always invalid with value 0; this meter reports readings only through
			// GetActualVoltage and GetActualCurrent.
			DMMeterResult retVal = new DMMeterResult();
			retVal.Unit ="";
			retVal.valid = false;
			retVal.Value =0;
			return retVal;
		}


		#endregion

		#region IDMMeter
		bool IDMMeter.Start()
		{
			return Start();
		}
		bool IDMMeter.Stop()
		{
			return Stop();
		}
		DMMeterResult IDMMeter.ActualValue
		{
			get
			{
				return ActualValue();
			}
		}
		bool IDMMeter.GetActualVoltage(ref double voltage)
		{
			return HandleDMMReadOut(0,ref voltage);
		}
		bool IDMMeter.GetActualCurrent(ref double current)
		{
			return HandleDMMReadOut(1,ref current);
		}
		#endregion

		#endregion // private identifiers
	}
}
