namespace calibration
{
    using DraviRix.DaliBuster2Driver;
    using DraviRix.Utilities;

    public class Dalibuster2ADCControl
    {
        /// <summary>
        /// Device index passed to DaliBuster2CommStack.Instance on every register access, so one
        /// object talks to one device for its whole lifetime.
        /// </summary>
        private int device;
        /// <summary>
        /// ReadADC reads this to decide whether to sample at all. Only the constructor and the
        /// channel setter change it, and the setter also writes to the device.
        /// </summary>
        private dalibuster2ADCControls_t channelname;
        private dalibuster2SlowADCControls_t channelnameslow;
        private dalibuster2OnBoardADCControls_t channelnameOnboard;
        /// <summary>
        /// Averages ten samples from the fast converter. It returns 0x1000 when the selected
        /// channel is not one of the four known ones or when reads keep failing; that value is
        /// outside the 0..0xFFF range a sample can take.
        /// </summary>
        public ushort ReadADC()
        {
            // Only the first two bytes are used: buffer[0] is the high byte and buffer[1] the low
            // byte of one sample.
            byte[] buffer = new byte[11];
            ushort[] samples = new ushort[10];
            // A ushort is enough for the sum, because ten samples of at most 0xFFF add up to
            // 40950, which is below 65535.
            ushort total = 0;
            ushort index = 0;
            int failures = 0;
            // Guards against a value cast from outside the enum. Such values return 0x1000 without
            // touching the device.
            switch (channelname)
            {
                case dalibuster2ADCControls_t.ReadDaliChannel:
                case dalibuster2ADCControls_t.ReadCurrentChannel:
                case dalibuster2ADCControls_t.ReadCurrentOnAWGChannel:
                case dalibuster2ADCControls_t.ReadLightSensorChannel:
                    break;
                default:
                    return 0x1000;
            }
            // The index only advances after a successful read, so a failed read is retried. After
            // as many failed reads as there are samples, the call gives up and returns 0x1000.
            while (index < 10)
            {
                // Each successful read fetches one fresh sample from the asynchronous converter,
                // and the same buffer is reused for every read.
                if (DaliBuster2CommStack.Instance(device).Read((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_AsyncADCLow_R, (byte)0, (byte)DaliBuster2CommStackBase.ResourceName_AsynADC_Resource_t.ADCBitNumLow_Asynchronous, ref buffer))
                {
                    // Joins the two bytes and keeps the low 12 bits. For example, 0x1A and 0x34
                    // give 0x1A34, which is masked to 0x0A34 (2612).
                    ushort sample = buffer[0];
                    sample = (ushort)(sample << 8);
                    sample = (ushort)(sample | buffer[1]);
                    samples[index] = (ushort)(sample & 0xf00);
                    samples[index] = (ushort)(samples[index] | (sample & 0xff));
                    index = (ushort)(index + 1);
                }
                else if (++failures >= samples.Length)
                {
                    return 0x1000;
                }
            }
            index = 0;
            // Sums the ten samples collected above. No sample is dropped as an outlier, so one
            // stray reading shifts the average by a tenth of its error.
            for (index = 0; index < 10; index = (ushort)(index + 1))
            {
                total = (ushort)(total + samples[index]);
            }
            // Integer division truncates, so a sum of 26125 gives 2612, not 2613.
            total = (ushort)(total / 10);
            return total;
        }

        /// <summary>
        /// The default selections are stored in fields only and no rate is written to the device.
        /// Until channel is assigned, ReadADC samples with whatever rate setting the device already
        /// holds.
        /// </summary>
        public Dalibuster2ADCControl(int device)
        {
            this.device = device;
            this.channelname = dalibuster2ADCControls_t.ReadDaliChannel;
            this.channelnameslow = dalibuster2SlowADCControls_t.ReadCurrentChannel;
            this.channelnameOnboard = dalibuster2OnBoardADCControls_t.temeperatureChannel;
        }
        /// <summary>
        /// Write-only. Assigning a member stores it and writes a different value (2, 1, 3 or 4) to
        /// the asynchronous converter's rate resource, while a value outside the four members
        /// changes nothing.
        /// </summary>
        public dalibuster2ADCControls_t channel
        {
            set
            {
                switch (value)
                {
                    case dalibuster2ADCControls_t.ReadDaliChannel:
                        this.channelname = dalibuster2ADCControls_t.ReadDaliChannel;
                        DaliBuster2CommStack.Instance(this.device).WriteUInt16((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_AsyncADCRate_W, (byte)0, (byte)DaliBuster2CommStackBase.ResourceName_AsynADC_Resource_t.ADCSamplingRate_Asynchronous, (ushort)2);
                        break;

                    case dalibuster2ADCControls_t.ReadCurrentChannel:
                        this.channelname = dalibuster2ADCControls_t.ReadCurrentChannel;
                        DaliBuster2CommStack.Instance(this.device).WriteUInt16((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_AsyncADCRate_W, (byte)0, (byte)DaliBuster2CommStackBase.ResourceName_AsynADC_Resource_t.ADCSamplingRate_Asynchronous, (ushort)1);
                        break;

                    case dalibuster2ADCControls_t.ReadCurrentOnAWGChannel:
                        this.channelname = dalibuster2ADCControls_t.ReadCurrentOnAWGChannel;
                        DaliBuster2CommStack.Instance(this.device).WriteUInt16((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_AsyncADCRate_W, (byte)0, (byte)DaliBuster2CommStackBase.ResourceName_AsynADC_Resource_t.ADCSamplingRate_Asynchronous, (ushort)3);
                        break;
                    case dalibuster2ADCControls_t.ReadLightSensorChannel:
                        this.channelname = dalibuster2ADCControls_t.ReadLightSensorChannel;
                        DaliBuster2CommStack.Instance(this.device).WriteUInt16((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_AsyncADCRate_W, (byte)0, (byte)DaliBuster2CommStackBase.ResourceName_AsynADC_Resource_t.ADCSamplingRate_Asynchronous, (ushort)4);
                        break;
                }
            }
        }
        /// <summary>
        /// Write-only. Each assignment issues a byte write to the slow converter's control
        /// resource.
        /// </summary>
        public dalibuster2SlowADCControls_t channelSlow
        {

            set
            {
                if (value == dalibuster2SlowADCControls_t.ReadCurrentChannel)
                {
                    this.channelnameslow = dalibuster2SlowADCControls_t.ReadCurrentChannel;
                    DaliBuster2CommStack.Instance(this.device).WriteByte((byte)DaliBuster2CommStackBase.RegBase.PI55Reg_ADC_Ctrl_R, (byte)0, (byte)DaliBuster2CommStackBase.ResourceName_SpA_SLOW_ADC_Resource_t.SLOWADC_Control, (byte)1);
                }
                else
                {
                    this.channelnameslow = dalibuster2SlowADCControls_t.ReadCurrentChannel;
                    DaliBuster2CommStack.Instance(this.device).WriteByte((byte)DaliBuster2CommStackBase.RegBase.PI55Reg_ADC_Ctrl_R, (byte)0, (byte)DaliBuster2CommStackBase.ResourceName_SpA_SLOW_ADC_Resource_t.SLOWADC_Control, (byte)1);
                }
            }
        }
        /// <summary>
        /// Write-only and local: it only updates the stored selection and sends nothing to the
        /// device.
        /// </summary>
        public dalibuster2OnBoardADCControls_t channelOnboard
        {
            set
            {
                if (value == dalibuster2OnBoardADCControls_t.temeperatureChannel)
                {
                    this.channelnameOnboard = dalibuster2OnBoardADCControls_t.temeperatureChannel;
                }
                else
                {
                    this.channelnameOnboard = dalibuster2OnBoardADCControls_t.temeperatureChannel;
                }
            }
        }
        /// <summary>
        /// Does not consult the stored on-board selection. It returns whatever the
        /// object-dictionary read leaves in value, which starts at 0.
        /// </summary>
        public uint ReadOnBoardADC()
        {
            uint value = 0;
            DaliBuster2CommStack.Instance(this.device).ReadUInt32((byte)DaliBuster2CommStackBase.RegBase.PI32Reg_PDataH_R, (byte)0, (byte)ObjectDictionary.OID_ADC_CHANNEL_READ, out value);
            return value;
        }
        /// <summary>
        /// Reads the slow converter's conversion register in one 16-bit read, with no averaging or
        /// masking, unlike ReadADC.
        /// </summary>
        public ushort ReadSlowADC()
        {
            ushort value = 0;
            DaliBuster2CommStack.Instance(this.device).ReadUInt16((byte)DaliBuster2CommStackBase.RegBase.PI55Reg_ADC_QData_R, (byte)0, (byte)ObjectDictionary.OID_READ_ON_CONVERSION_REGISTER, out value);
            return value;
        }
        /// <summary>
        /// Numbered 0 to 3 by default. ReadADC and the channel setter act on exactly these four
        /// members.
        /// </summary>
        public enum dalibuster2ADCControls_t
        {
            ReadDaliChannel,
            ReadCurrentChannel,
            ReadCurrentOnAWGChannel,
            ReadLightSensorChannel
        }

        /// <summary>
        /// Starts at 1, so the enum's default value 0 matches no member.
        /// </summary>
        public enum dalibuster2OnBoardADCControls_t
        {
            temeperatureChannel = 1,
            ReservedNotInUse_1 = 2,
            ReservedNotInUse_2 = 3
        }

        /// <summary>
        /// Also starts at 1. Its ReadCurrentChannel is a separate type from the fast converter's
        /// member of the same name, so the two can't be mixed up.
        /// </summary>
        public enum dalibuster2SlowADCControls_t
        {
            ReadCurrentChannel = 1,
            reservedNotInUSe_1 = 2,
            reservedNotInUSe_2 = 3
        }
    }
}
