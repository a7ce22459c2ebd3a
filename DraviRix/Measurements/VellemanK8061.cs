/*
 * Drives K8061 cards through one object that serves as relay, DAC, ADC and digital input. A flat
 * channel number maps to a card and a 1-based channel, eight per card. All four interfaces share a
 * static Started flag, so stopping through any one of them closes the devices for the others too.
 * Output changes are followed by a 10 ms pause.
 */
using System.Threading;
using DraviRix.Generic;

namespace DraviRix.Measurements
{
    /// <summary>
    /// Summary description for VellemanK8061.
    /// </summary>
    internal class VellemanK8061 : IRelay, IDAC, IADC, IDigIO 
    {
        /// <summary>
        /// Static, so it is shared by every instance; OpenDevice runs only once until Stop.
        /// </summary>
        private static bool Started = false;

        public VellemanK8061()
        {
        }

        private void Stabilize()
        {
            Thread.Sleep(10);
        }

        /// <summary>
        /// Relay 10 maps to card 1 (10 / 8) and channel 3 (10 % 8 + 1); the same mapping is used
        /// for DAC, ADC and digital IO numbers.
        /// </summary>
        private byte GetCardNumberOfRelay(int RelayNumber)
        {
            return (byte)(RelayNumber / 8);
        }

        private byte GetChannelNumberOfRelay(int RelayNumber)
        {
            return (byte)(RelayNumber % 8 + 1);
        }

        private byte GetCardNumberOfDac(int DacNumber)
        {
            return (byte)(DacNumber / 8);
        }

        private byte GetChannelNumberOfDac(int DacNumber)
        {
            return (byte)(DacNumber % 8 + 1);
        }

        private byte GetCardNumberOfAdc(int AdcNumber)
        {
            return (byte)(AdcNumber / 8);
        }

        private byte GetChannelNumberOfAdc(int AdcNumber)
        {
            return (byte)(AdcNumber % 8 + 1);
        }

        private byte GetCardNumberOfDigIO(int IONumber)
        {
            return (byte)(IONumber / 8);
        }

        private byte GetChannelNumberOfDigIO(int IONumber)
        {
           return (byte)(IONumber % 8 + 1);
        }

        private bool Start()
        {
            if (!Started)
            {
                // Any result other than -2 counts as opened.
                if (K8061.OpenDevice() != -2)
                {
                    Started = true;
                }
            }
            return Started;
        }

        private bool Stop()
        {
            if (Started)
            {
                K8061.CloseDevices();
                Started = false;
            }
            // Returns the flag, so a completed stop returns false.
            return Started;
        }

        bool IRelay.Start()
        {
            return Start();
        }

        bool IRelay.Stop()
        {
            return Stop();
        }

        bool IRelay.Open(int number, string message)
        {
            DraviRix.Generic.Logger.Instance.Log(Severity.LOG_INFO, ToString(), message);
            // Fails without switching when the card reports as not connected; Open clears the
            // channel and Close sets it.
            if (K8061.Connected(GetCardNumberOfRelay(number)) == 0) return false;

            K8061.ClearDigitalChannel(GetCardNumberOfRelay(number), GetChannelNumberOfRelay(number));
            Stabilize();
            return true;
        }

        bool IRelay.IsOpen(int number)
        {
            // Reads the card's output byte back and tests bit channel-1: relay 10 checks mask 1 <<
            // 2 = 4, and a clear bit means open. No connection check happens here.
            return (K8061.ReadBackDigitalOut(GetCardNumberOfRelay(number)) & (1 << (GetChannelNumberOfRelay(number) - 1))) == 0;
        }

        bool IRelay.Close(int number, string message)
        {
            Generic.Logger.Instance.Log(Severity.LOG_INFO, ToString(), message);
            if (K8061.Connected(GetCardNumberOfRelay(number)) == 0) return false;

            K8061.SetDigitalChannel(GetCardNumberOfRelay(number), GetChannelNumberOfRelay(number));
            Stabilize();
            return true;
        }

        bool IRelay.IsClosed(int number)
        {
            return !((IRelay) this).IsOpen(number);
        }

        bool IDAC.Start()
        {
            return Start();
        }

        bool IDAC.Stop()
        {
            return Stop();
        }

        bool IDAC.SetDac(int number, uint value)
        {
            // Only the low 8 bits are sent, so 300 becomes 44.
            K8061.OutputAnalogChannel(GetCardNumberOfDac(number),  GetChannelNumberOfDac(number), (byte)(value & ((1<<8)-1)));
            Stabilize();
            return true;
        }

        bool IADC.Start()
        {
            return Start();
        }

        bool IADC.Stop()
        {
            return Stop();
        }

        uint IADC.Read(int number)
        {
            // ReadAllAnalog fills all eight channels of the card starting at analogData[0]; the
            // wanted one sits at index channel-1, and the pause comes before the read.
            uint[] analogData = new uint[8];
            Stabilize();
            K8061.ReadAllAnalog(GetCardNumberOfAdc(number), ref analogData[0]);
            return analogData[GetChannelNumberOfAdc(number)-1];
        }

        uint IADC.GetMaxValue(int number)
        {
            // The same ceiling, 1023, for every channel.
            return 1023;
        }

        bool IDigIO.Start()
        {
            return Start();
        }

        bool IDigIO.Stop()
        {
           return Stop();
        }

        bool IDigIO.SetIO(int number, bool value)
        {
            // Returns false without driving any output.
            return false;
        }

        bool IDigIO.GetIO(int number, ref bool value)
        {
            value = K8061.ReadDigitalChannel(GetCardNumberOfDigIO(number), GetChannelNumberOfDigIO(number));
            return true;
        }
    }
}
