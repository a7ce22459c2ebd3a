/*
 * Presents one DALI bus device, chosen by an integer id, as a set of typed objects. Almost every
 * access is a (group, channel, object index) read or write on
 * DaliBuster2CommStack.Instance(device_id). Nothing is read from the device until Start succeeds.
 * The first successful Start reads the action, trigger and injector counts and builds the nested
 * wrappers, so Actions, Triggers, Injectors, Diag, Service, Relay and DaliPowerSupply stay null
 * before then. Action, injector and trigger values live in memory and move to and from the device
 * only through Save and Recall, while codec, DAC, power-supply and service properties touch the
 * device on every access. The freestyle injector builds either a tick-encoded byte stream or a
 * normalized waveform for a DAC, and a private flag set by its Append methods decides which one
 * Save and Start use.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.IO;
using System.Threading;
using DraviRix.Dali;
using DraviRix.DaliBuster2Driver;
using DraviRix.Generic;
using Base = DraviRix.Generic;

namespace DraviRix.DaliBuster2
{
    public class DaliBuster2
    {
        /// <summary>
        /// Set only when Init has run to the end. Stop never clears it, so a later Start reuses the
        /// wrappers and tick values built the first time instead of reading the counts again.
        /// </summary>
        bool init;
        int device_id;
        /// <summary>
        /// Both tick values are filled once in Init and stay 0 until the first successful Start.
        /// The getters below return these cached copies and never go back to the device.
        /// </summary>
        uint clocktick;
        uint decodertick;
        /// <summary>
        /// Taken from DaliFactory in the constructor, so it exists even before Start. It is
        /// independent of the wrappers created in Init.
        /// </summary>
        IDali dali;
        DaliBuster2Triggers triggers;
        DaliBuster2Actions actions;
        DaliBuster2Injectors injectors;
        DaliBuster2Diag diag;
        DaliBuster2Service service;
        DaliBuster2PowerSupply powersupply;
        DaliBuster2Relay relay;

        /// <summary>
        /// Shared by freestyle Save and Recall as their packet-loop bound. Together with the
        /// 50-byte packet size it sets the 1500-byte ceiling that every Append method checks.
        /// </summary>
        const int MaxFreestylePackets = 30;

        /// <summary>
        /// Channel argument passed to every comm-stack read and write in this file.
        /// </summary>
        const byte DEF = DaliBuster2Channel.Local;
        /// <summary>
        /// Object index that Init reads in each counted group to learn how many records follow it.
        /// </summary>
        const byte NR_OF_OBJECTS = 0;
        /// <summary>
        /// Group numbers form the first argument of each comm-stack access. The NR_ names are
        /// aliases of ObjectDictionary instance ids and are used by the nested classes as well.
        /// </summary>
        const byte NR_APP = ObjectDictionary.IID_SERVICE;
        const byte NR_DECODER = ObjectDictionary.IID_SERVICE_CONFIG;
        const byte NR_TRIGGER_PIN = ObjectDictionary.IID_SERVICE_DIAG;
        const byte NR_BOOT = ObjectDictionary.IID_SERVICE_FW_UPGRADE;
        const byte NR_POWER_SUPPLY = ObjectDictionary.IID_POWER_SUPPLY;
        const byte NR_TRIGGER_REC = ObjectDictionary.IID_TRIGGER;
        const byte NR_TRIGGER_ENABLE = ObjectDictionary.IID_TRIGGER_ENABLE;
        const byte NR_INJECTOR = ObjectDictionary.IID_INJECTOR;
        const byte NR_FREESTYLE_INJECTOR = ObjectDictionary.IID_FREESTYLE_INJECTOR;
        const byte NR_INJECTOR_START = ObjectDictionary.IID_INJECTOR_START;
        const byte NR_RELAYS_SET = ObjectDictionary.IID_IRELAY;
        const byte NR_ACTION = ObjectDictionary.IID_ACTION;
        const byte NR_AWG = ObjectDictionary.IID_AWG;
        const byte NR_ADC_DAC = ObjectDictionary.IID_ADC_DAC;
        const byte NR_REMOTE_SERVICE = ObjectDictionary.IID_REMOTE_SERVICE;

        /// <summary>
        /// Object numbers inside the NR_APP group. The service properties read them, and so does
        /// the adapter check used by the freestyle injector.
        /// </summary>
        const byte NO_APP_NAME = ObjectDictionary.OID_APPLICATION;
        const byte NO_APP_BUILDDATE = ObjectDictionary.OID_BUILD_DATE;
        const byte NO_APP_LOCALLYMODIFIED = ObjectDictionary.OID_LOCALLY_MODIFIED;
        const byte NO_APP_DEBUG = ObjectDictionary.OID_DEBUG_VERSION;
        const byte NO_APP_DB2LITE = ObjectDictionary.OID_DALIBUSTER_LITE;
        const byte NO_APP_HWREV = ObjectDictionary.OID_HARDWARE_REVISION;

        /// <summary>
        /// Object numbers inside the power-supply group, used only by DaliBuster2PowerSupply.
        /// </summary>
        const byte RI_DROP_ENABLE = ObjectDictionary.OID_POWER_SUPPLY_ENABLE;
        const byte RI_DROP_VOLTAGE = ObjectDictionary.OID_POWER_SUPPLY_VOLTAGE;
        const byte RI_DROP_CURRENT = ObjectDictionary.OID_POWER_SUPPLY_CURRENT;

        /// <summary>
        /// Object counts are read from index 0 of each group before the wrappers are built. Actions
        /// come before triggers, because triggers resolve action ids through them.
        /// </summary>
        void Init()
        {
            byte triggerCount;
            DaliBuster2CommStack.Instance(device_id).ReadByte(NR_TRIGGER_REC, DEF, NR_OF_OBJECTS, out triggerCount);

            byte actionCount;
            DaliBuster2CommStack.Instance(device_id).ReadByte(NR_ACTION, DEF, NR_OF_OBJECTS, out actionCount);

            byte injectorCount;
            DaliBuster2CommStack.Instance(device_id).ReadByte(NR_INJECTOR, DEF, NR_OF_OBJECTS, out injectorCount);

            // Only the injectors constructor talks to the device here, because the freestyle
            // injector it creates reads the clock tick. The other wrappers just store device_id
            // and create objects.
            this.actions = new DaliBuster2Actions(device_id, actionCount);
            this.triggers = new DaliBuster2Triggers(device_id, triggerCount, this.actions);
            this.injectors = new DaliBuster2Injectors(device_id, injectorCount);
            diag = new DaliBuster2Diag(device_id);
            service = new DaliBuster2Service(device_id);
            powersupply = new DaliBuster2PowerSupply(device_id);
            relay = new DaliBuster2Relay(device_id);

            // Determine clock tick and cache
            DaliBuster2CommStack.Instance(device_id).GetClockTickInterval(out this.clocktick);
            // These are cached once. Later changes on the device are not seen until a new instance
            // is created.
            DaliBuster2CommStack.Instance(device_id).GetDecoderTickInterval(out this.decodertick);

            // The flag is set last, so if any earlier step throws, the next Start runs Init again
            // from the beginning.
            init = true;
        }

        /// <summary>
        /// Stores the id and fetches the IDali registered under "DALI_BUSTER2::&lt;device&gt;". For
        /// example, device 2 uses the key "DALI_BUSTER2::2". No device traffic happens here.
        /// </summary>
        public DaliBuster2(int device)
        {
            init = false;
            device_id = device;
            dali = DaliFactory.Instance.GetIDali(string.Format("DALI_BUSTER2::{0}", device));
        }

        /// <summary>
        /// Returns the comm stack's start result unchanged. When it is false, Init is skipped, so
        /// on a first attempt the wrapper properties stay null.
        /// </summary>
        public bool Start()
        {
            bool result = DaliBuster2CommStack.Instance(device_id).Start();
            // Init runs only once, and only after a successful start, because it talks to the
            // device.
            if (result && !init)
                Init();
            return result;
        }

        /// <summary>
        /// Stops the comm stack this device id shares with every wrapper. DaliBuster2Relay.Stop
        /// calls the same method. Wrappers and cached tick values survive and are reused after the
        /// next Start.
        /// </summary>
        public bool Stop()
        {
            return DaliBuster2CommStack.Instance(device_id).Stop();
        }

        public int DeviceId
        {
            get
            {
                return device_id;
            }
        }

        /// <summary>
        /// Returns the value cached by Init. The freestyle injector reads its own copy in its
        /// constructor and uses that copy for every microsecond-to-tick conversion.
        /// </summary>
        public uint ClockTickInterval
        {
            get
            {
                return clocktick;
            }
        }

        /// <summary>
        /// Stays 0 until the first successful Start, like ClockTickInterval.
        /// </summary>
        public uint DecoderTickInterval
        {
            get
            {
                return decodertick;
            }
        }

        public IDali Dali
        {
            get
            {
                return dali;
            }
        }

        /// <summary>
        /// Stays null until the first successful Start has run Init. The same holds for Injectors,
        /// Triggers, Relay, Diag, Service and DaliPowerSupply.
        /// </summary>
        public DraviRix.DaliBuster2.DaliBuster2.DaliBuster2Actions Actions
        {
            get
            {
                return actions;
            }
        }

        public DraviRix.DaliBuster2.DaliBuster2.DaliBuster2Injectors Injectors
        {
            get
            {
                return injectors;
            }
        }

        public DraviRix.DaliBuster2.DaliBuster2.DaliBuster2Triggers Triggers
        {
            get
            {
                return triggers;
            }
        }

        public DraviRix.Measurements.IRelay Relay
        {
            get
            {
                return relay;
            }
        }

        public IDiag Diag
        {
            get
            {
                return diag;
            }
        }

        public IService Service
        {
            get
            {
                return service;
            }
        }

        /// <summary>
        /// The four sniffer properties fetch their objects through Instance(device_id) on each
        /// access instead of storing them. They therefore do not depend on Init having run.
        /// </summary>
        public Base.ISnifferInterface<DaliFrame> FrameScope
        {
            get
            {
                return DaliBuster2FrameScope.Instance(device_id);
            }
        }

        public Base.ISnifferInterface<DaliBuster2Edge> BitScope
        {
            get
            {
                return DaliBuster2BitScope.Instance(device_id);
            }
        }

        public Base.ISnifferInterface<DaliBuster2Log> Log
        {
            get
            {
                return DaliBuster2EventLog.Instance(device_id);
            }
        }

        public Base.ISnifferInterface<AdcDataStruct> Adc
        {
            get
            {
                return DaliBuster2Adc.Instance(device_id);
            }
        }

        public IDaliPowerSupply DaliPowerSupply
        {
            get
            {
                return powersupply;
            }
        }

        public BusImplementation DaliBusImplementation { get; set; }

        public DaliPolarity DaliPolarity { get; set; }

        public IO IO
        {
            get
            {
                return null;
            }
        }

        public AWG AWG
        {
            get
            {
                return null;
            }
        }

        public IMonitor CreateMonitor(string database)
        {
            return null;
        }

        /// <summary>
        /// Fixed list of action records with ids 0 to count-1, built in Init. Triggers refer to
        /// these actions by id, and Trigger.Recall maps stored ids back through this object's
        /// indexer.
        /// </summary>
        public sealed class DaliBuster2Actions
        {
            /// <summary>
            /// Holds one action record in memory. Setting Spec, ActionParam or ActionDeferTime
            /// changes only local state until Save sends the whole record.
            /// </summary>
            private class Action : IAction
            {
                int id;
                int device_id;

                public Action(int id, int device_id)
                {
                    this.id = id;
                    this.device_id = device_id;
                }

                public int Id
                {
                    get
                    {
                        return id;
                    }
                }

                public ActionSpec Spec { get; set; }

                public uint ActionParam { get; set; }

                public uint ActionDeferTime { get; set; }

                public bool Save()
                {
                    ObjAction_t obj;
                    // The cast keeps only the low 8 bits of the enum value, which is the width the
                    // record stores.
                    obj.ActionSpec = (byte)Spec;
                    obj.ActionParam = ActionParam;
                    obj.ActionDeferTime = ActionDeferTime;
                    // Index 0 of the group holds the object count, so object Id is stored at 1 +
                    // Id.
                    return DaliBuster2CommStack.Instance(device_id).Write(NR_ACTION, DEF, (byte)(1 + Id), obj.Serialize());
                }

                /// <summary>
                /// On a failed read, false is returned and the three properties keep their previous
                /// values, because they are copied only after the read succeeds.
                /// </summary>
                public bool Recall()
                {
                    ObjAction_t obj = new ObjAction_t();
                    byte[] data = obj.Serialize();
                    if (!DaliBuster2CommStack.Instance(device_id).Read(NR_ACTION, DEF, (byte)(1 + Id), ref data))
                        return false;

                    // The buffer is sized by serializing an empty record, so the read expects
                    // exactly that size.
                    obj = Base.Serialization.Deserialize<ObjAction_t>(data);
                    Spec = (ActionSpec)obj.ActionSpec;
                    ActionParam = obj.ActionParam;
                    ActionDeferTime = obj.ActionDeferTime;

                    return true;
                }

                /// <summary>
                /// Produces text such as "Spec: X, ActionParam: 5, ActionDeferTime: 0", with the
                /// enum name taken from ActionSpec.ToString.
                /// </summary>
                public override string ToString()
                {
                    return string.Format("Spec: {0}, ActionParam: {1}, ActionDeferTime: {2}"
                        , Spec.ToString(), ActionParam.ToString(), ActionDeferTime.ToString());
                }
            }

            Action[] actions;
            int device_id;

            /// <summary>
            /// The count comes from the device in Init. A count of 0 gives an empty array, so every
            /// non-negative Id then returns null from the indexer.
            /// </summary>
            internal DaliBuster2Actions(int device_id, int number_of_actions)
            {
                List<Action> actions = new List<Action>();
                for (int i = 0; i < number_of_actions; ++i)
                    actions.Add(new Action(i, device_id));
                this.actions = actions.ToArray();
                this.device_id = device_id;
            }

            public IAction this[int Id]
            {
                get
                {
                    // Ids at or beyond the count give null. A negative Id throws.
                    if (Id >= actions.Count())
                        return null;
                    return actions[Id];
                }
            }

            public int Length
            {
                get
                {
                    return actions.Length;
                }
            }

            /// <summary>
            /// Writes every action in id order. Individual results are discarded, so a failed write
            /// is neither reported nor stops the loop.
            /// </summary>
            public void Save()
            {
                foreach (var it in actions)
                    it.Save();
            }

            /// <summary>
            /// A failed read leaves that action unchanged and the loop continues with the next one.
            /// </summary>
            public void Recall()
            {
                foreach (var it in actions)
                    it.Recall();
            }
        }

        /// <summary>
        /// Groups the trigger pin, the DAC and the codec settings. None of them caches a value, so
        /// every property access is a separate device read or write.
        /// </summary>
        internal class DaliBuster2Diag : IDiag
        {
            int device_id;
            DaliBuster2Triggerpin triggerpin;
            DaliBuster2Dac dac;
            DaliBuster2Codec codec;
            
            internal DaliBuster2Diag(int device_id)
            {
                this.device_id = device_id;
                triggerpin = new DaliBuster2Triggerpin(device_id);
                dac = new DaliBuster2Dac(device_id);
                codec = new DaliBuster2Codec(device_id);
            }

            public ITriggerPin TriggerPin
            {
                get
                {
                    return triggerpin;
                }
            }

            public IDac Dac
            {
                get
                {
                    return dac;
                }
            }
            public IDaliCodec Codec
            {
                get
                {
                    return codec;
                }
            }

            /// <summary>
            /// Each command is a single 32-bit write to the same trigger object: 0 for Off, 1 for
            /// On, 2 for Toggle. The bool returned is the comm stack's write result.
            /// </summary>
            class DaliBuster2Triggerpin : ITriggerPin
            {
                int device_id;

                internal DaliBuster2Triggerpin(int device_id)
                {
                    this.device_id = device_id;
                }

                public bool Off()
                {
                    return DaliBuster2CommStack.Instance(device_id).WriteUInt32(NR_TRIGGER_PIN, DEF, ObjectDictionary.OID_TRIGGER, 0);
                }

                public bool On()
                {
                    return DaliBuster2CommStack.Instance(device_id).WriteUInt32(NR_TRIGGER_PIN, DEF, ObjectDictionary.OID_TRIGGER, 1);
                }

                public bool Toggle()
                {
                    return DaliBuster2CommStack.Instance(device_id).WriteUInt32(NR_TRIGGER_PIN, DEF, ObjectDictionary.OID_TRIGGER, 2);
                }
            }

            class DaliBuster2Dac : IDac
            {
                int device_id;

                internal DaliBuster2Dac(int device_id)
                {
                    this.device_id = device_id;
                }

                /// <summary>
                /// Each get is a fresh 16-bit device read and each set a 16-bit write. As a
                /// property setter, it has no way to report a failed write.
                /// </summary>
                public ushort Value
                {
                    get
                    {
                        ushort value;
                        // The DAC value shares the trigger-pin group at index 0. The pin command
                        // is at index 1.
                        DaliBuster2CommStack.Instance(device_id).ReadUInt16(NR_TRIGGER_PIN, DEF, ObjectDictionary.OID_DAC, out value);
                        return value;
                    }
                    set
                    {
                        DaliBuster2CommStack.Instance(device_id).WriteUInt16(NR_TRIGGER_PIN, DEF, ObjectDictionary.OID_DAC, value);
                    }
                }
            }

            /// <summary>
            /// Each property maps to one 32-bit object of the decoder group. It is read on every
            /// get and written on every set, with no local copy.
            /// </summary>
            private class DaliBuster2Codec : IDaliCodec

            {
                int device_id;

                internal DaliBuster2Codec(int device_id)
                {
                    this.device_id = device_id;
                }

                public UInt32 DecoderTe
                {
                    get
                    {
                        UInt32 value;
                        // Decoder and encoder settings are numbered indices 2 to 9 of the decoder
                        // group. Index 8 is not exposed here.
                        DaliBuster2CommStack.Instance(device_id).ReadUInt32(NR_DECODER, DEF, ObjectDictionary.OID_DECODER_TE, out value);
                        return value;
                    }
                    set
                    {
                        DaliBuster2CommStack.Instance(device_id).WriteUInt32(NR_DECODER, DEF, ObjectDictionary.OID_DECODER_TE, value);
                    }
                }

                public UInt32 DecoderMinTe
                {
                    get
                    {
                        UInt32 value;
                        DaliBuster2CommStack.Instance(device_id).ReadUInt32(NR_DECODER, DEF, ObjectDictionary.OID_DECODER_MIN_TE, out value);
                        return value;
                    }
                    set
                    {
                        DaliBuster2CommStack.Instance(device_id).WriteUInt32(NR_DECODER, DEF, ObjectDictionary.OID_DECODER_MIN_TE, value);
                    }
                }

                public UInt32 DecoderMaxTe
                {
                    get
                    {
                        UInt32 value;
                        DaliBuster2CommStack.Instance(device_id).ReadUInt32(NR_DECODER, DEF, ObjectDictionary.OID_DECODER_MAX_TE, out value);
                        return value;
                    }
                    set
                    {
                        DaliBuster2CommStack.Instance(device_id).WriteUInt32(NR_DECODER, DEF, ObjectDictionary.OID_DECODER_MAX_TE, value);
                    }
                }

                public UInt32 DecoderMin2Te
                {
                    get
                    {
                        UInt32 value;
                        DaliBuster2CommStack.Instance(device_id).ReadUInt32(NR_DECODER, DEF, ObjectDictionary.OID_DECODER_MIN_2TE, out value);
                        return value;
                    }
                    set
                    {
                        DaliBuster2CommStack.Instance(device_id).WriteUInt32(NR_DECODER, DEF, ObjectDictionary.OID_DECODER_MIN_2TE, value);
                    }
                }
            
                public UInt32 DecoderMax2Te
                {
                    get
                    {
                        UInt32 value;
                        DaliBuster2CommStack.Instance(device_id).ReadUInt32(NR_DECODER, DEF, ObjectDictionary.OID_DECODER_MAX_2TE, out value);
                        return value;
                    }
                    set
                    {
                        DaliBuster2CommStack.Instance(device_id).WriteUInt32(NR_DECODER, DEF, ObjectDictionary.OID_DECODER_MAX_2TE, value);
                    }
                }
           
                public UInt32 EncoderTe
                {
                    get
                    {
                        UInt32 value;
                        DaliBuster2CommStack.Instance(device_id).ReadUInt32(NR_DECODER, DEF, ObjectDictionary.OID_ENCODER_TE, out value);
                        return value;
                    }
                    set
                    {
                        DaliBuster2CommStack.Instance(device_id).WriteUInt32(NR_DECODER, DEF, ObjectDictionary.OID_ENCODER_TE, value);
                    }
                }
           
                /// <summary>
                /// Exposed as StopCondition but stored in the decoder's stop-detection object.
                /// </summary>
                public UInt32 StopCondition
                {
                    get
                    {
                        UInt32 value;
                        DaliBuster2CommStack.Instance(device_id).ReadUInt32(NR_DECODER, DEF, ObjectDictionary.OID_DECODER_STOP_DETECTION_TE, out value);
                        return value;
                    }
                    set
                    {
                        DaliBuster2CommStack.Instance(device_id).WriteUInt32(NR_DECODER, DEF, ObjectDictionary.OID_DECODER_STOP_DETECTION_TE, value);
                    }
                }
            }

        }

        /// <summary>
        /// Holds the standard injectors, ids 0 to count-1 as counted in Init, and exactly one
        /// freestyle injector. Standard injectors are fixed-format records, while the freestyle one
        /// carries a tick stream or a waveform built by its Append methods.
        /// </summary>
        public sealed class DaliBuster2Injectors
        {
            /// <summary>
            /// Mirrors one NR_INJECTOR record at position 1 + Id. The properties are local until
            /// Save, and Start triggers the record already stored on the device.
            /// </summary>
            private class InjectorImpl : IInjector
            {
                int id;
                int device_id;

                public InjectorImpl(int id, int device_id)
                {
                    this.id = id;
                    this.device_id = device_id;
                    // The default buffer has the same 21 bytes that Save always sends, so an
                    // untouched injector saves 21 zero bytes.
                    Data = new byte[21];
                }

                public int Id
                {
                    get
                    {
                        return id;
                    }
                }

                public UInt16 timeTE { get; set; }
                public byte numBits { get; set; }
                public byte[] Data { get; set; }
                public UInt32 inter_inj_time { get; set; }
                public UInt32 repeat { get; set; }
                public UInt32 startDelay { get; set; }
                

                /// <summary>
                /// Start does not save first. It fires whatever record the device already holds for
                /// this id, so call Save beforehand when the properties have changed.
                /// </summary>
                public bool Start()
                {
                    // All standard injectors share one start object. The injector id is carried in
                    // its payload.
                    ObjInjectorStart_t obj = new ObjInjectorStart_t((byte)Id);
                    return DaliBuster2CommStack.Instance(device_id).Write(NR_INJECTOR_START, DEF, 0, obj.Serialize());
                }
                public bool Save()
                {
                    ObjInjector_t obj;
                    obj.timeTE = timeTE;
                    obj.startDelay = startDelay;
                    obj.repeat = repeat;
                    obj.inter_inj_time = inter_inj_time;
                    obj.numBits = numBits;
                    byte[] data = new byte[21];
                    // Data is sent as exactly 21 bytes: longer input is truncated, and shorter
                    // input is zero-padded.
                    Array.Copy(Data, data, Math.Min(data.Length, Data.Length));
                    obj.Data = data;
                    return DaliBuster2CommStack.Instance(device_id).Write(NR_INJECTOR, DEF, (byte)(1 + Id), obj.Serialize());
                }

                public bool Recall()
                {
                    ObjInjector_t obj = new ObjInjector_t();
                    byte[] data = obj.Serialize();
                    if (!DaliBuster2CommStack.Instance(device_id).Read(NR_INJECTOR, DEF, (byte)(1 + Id), ref data))
                        return false;

                    obj = Base.Serialization.Deserialize<ObjInjector_t>(data);
                    timeTE = obj.timeTE;
                    startDelay = obj.startDelay;
                    repeat = obj.repeat;
                    inter_inj_time = obj.inter_inj_time;
                    numBits = obj.numBits;
                    // Data is replaced by the deserialized array, so its length afterwards comes
                    // from the record type rather than from the 21-byte buffer made in the
                    // constructor.
                    Data = obj.Data;

                    return true;

                }

                public override string ToString()
                {
                    // Bytes are listed in hex without padding: 5 and 171 appear as 0x5 and 0xAB.
                    string dataStr = "";
                    foreach (var it in Data)
                        dataStr += " 0x" + it.ToString("X");
                    return string.Format("timeTE: {0}, inter_inj_time: {1}, repeat: {2}, numBits: {3}, startDelay: {4}, Data: {5}"
                        , timeTE, inter_inj_time, repeat, numBits, startDelay, dataStr);
                }
            }

            /// <summary>
            /// Builds one freestyle transmission in one of two forms. Tick-stream methods (Append,
            /// AppendIdle, AppendPulse, AppendBits) add bytes to Data, where bit 7 is the level and
            /// bits 0-6 a tick count. The *AWG methods add normalized samples to WaveForm_AWG at
            /// one per microsecond. Save and Start check IsAWGToBeUsed to decide whether to send
            /// Data to the freestyle injector or upload the waveform to the DAC.
            /// </summary>
            private class FreestyleInjectorImpl : IFreestyleInjector
            {
                int device_id;
                /// <summary>
                /// Read from the device in the constructor. Every microsecond-to-tick conversion
                /// below divides by it.
                /// </summary>
                uint ClockTickInterval;
                /// <summary>
                /// Chooses the path taken by Save, Start and Recall. Any *AWG append, or an Append
                /// overload that finds non-default edges, sets it to true. Reset clears it, and so
                /// do those overloads when all edges are default.
                /// </summary>
                bool IsAWGToBeUsed;

                /// <summary>
                /// The number of bytes of Data that Save sends. Every tick-stream append sets it to
                /// Data.Length.
                /// </summary>
                public ushort numBytes { get; set; }
                public uint inter_inj_time { get; set; }
                public uint repeat { get; set; }
                public uint startDelay { get; set; }
                public byte[] Data { get; set; }
                
                /// <summary>
                /// The low level used when scaling the waveform. It defaults to 0, which skips the
                /// offset step in Save.
                /// </summary>
                private short V_low;
                public short V_High
                {
                    get { return V_high; }
                    set { V_high = value; }
                }
                /// <summary>
                /// The default high level for waveform scaling. Save divides by V_High, so it must
                /// be non-zero in waveform mode.
                /// </summary>
                short V_high = 16000;

                public short V_Low
                {
                    get { return V_low; }
                    set { V_low = value; }
                }

                /// <summary>
                /// Normalized samples at one per microsecond: 1.0 is high, 0 is low, and ramps lie
                /// between. Save turns them into DAC counts in WaveForm_shorts_AWG, and Reset or a
                /// waveform Recall empties both arrays.
                /// </summary>
                double[] WaveForm_AWG = new double[0];
                ushort[] WaveForm_shorts_AWG = new ushort[0];

                List<double> WaveformsListAWG = new List<double>();

                /// <summary>
                /// One row for each backward frame 0 to 4. Column 0 is the marked flag, column 1
                /// the start sample and column 2 the end sample, as sent to the device.
                /// </summary>
                uint[,] BackWardFrames = new uint[5, 3];

                /// <summary>
                /// One entry of the tick stream. It becomes a single byte, with durationInTicks (at
                /// most 127) in bits 0-6 and bit 7 set when voltageHigh is true.
                /// </summary>
                struct DataElement
                {
                    public bool voltageHigh;
                    public byte durationInTicks;
                }

                /// <summary>
                /// The tick length is read here, which runs during Init after Start. Data starts
                /// empty, so the first tick-stream append begins a fresh frame.
                /// </summary>
                public FreestyleInjectorImpl(int device_id)
                {
                    this.device_id = device_id;
                    ClockTickInterval = 0;
                    Data = new byte[0];
                    DaliBuster2CommStack.Instance(this.device_id).GetClockTickInterval(out this.ClockTickInterval);
                }
                
                /// <summary>
                /// Backward frames must be marked in order 0..4, and only in waveform mode. Call
                /// this right after appending that frame's samples. Each frame spans from one past
                /// the end of the previous frame to the current waveform length.
                /// </summary>
                public bool MarkFrameAsBackwardFrame(uint FrameNumber)
                {
                    if (FrameNumber > 4)
                    {
                        Base.Logger.Instance.Log(Base.Severity.Warning, "FreestyleInjectorImpl::MarkFrameAsBackwardFrame", "The number of backward frame which can be marked has been limited to 5 ;starting from 0-4");
                        return false;
                    }
                  
                    if (BackWardFrames[FrameNumber, 0] == 1)
                    {
                        Base.Logger.Instance.Log(Base.Severity.Warning, "FreestyleInjectorImpl::MarkFrameAsBackwardFrame", "This frame was previosously marked as a backward frame,Consider using the Reset() if you still want to persisit");
                        return false;
                    }
                  
                    // Outside waveform mode the call returns false without logging and without
                    // marking the slot.
                    if (IsAWGToBeUsed)
                    {
                        BackWardFrames[FrameNumber, 0] = 1;
                        if (FrameNumber == 0)
                        {
                            BackWardFrames[FrameNumber, 1] = 0;
                            // Example: after 500 samples have been appended, marking frame 0
                            // stores start 0 and end 500.
                            BackWardFrames[FrameNumber, 2] = (uint)WaveForm_AWG.Length;
                           
                        }
                        else
                        {
                            if (BackWardFrames[FrameNumber - 1, 0] == 0)
                            {
                                BackWardFrames[FrameNumber, 0] = 0;
                               Base.Logger.Instance.Log(Base.Severity.Warning, "FreestyleInjectorImpl::MarkFrameAsBackwardFrame", "The previous frame was not marked as backward frame please check the sequence");
                                return false;
                            }
                            
                            // Continuing the example: once the waveform has grown to 900 samples,
                            // marking frame 1 stores start 501 and end 900.
                            BackWardFrames[FrameNumber, 1] = BackWardFrames[FrameNumber - 1, 2] + 1;
                            BackWardFrames[FrameNumber, 2] = (uint)WaveForm_AWG.Length;
                            // An end that is one less than the start means no samples were
                            // appended since the previous mark. The slot is then cleared and the
                            // mark is rejected.
                            if (BackWardFrames[FrameNumber, 1] - BackWardFrames[FrameNumber, 2] == 1)
                            {
                                BackWardFrames[FrameNumber, 0] = 0;
                                BackWardFrames[FrameNumber, 1] = 0;
                                BackWardFrames[FrameNumber, 2] = 0;
                                Base.Logger.Instance.Log(Base.Severity.Warning, "FreestyleInjectorImpl::MarkFrameAsBackwardFrame", "Oops you cant mark and empty frame to be a backward frame");
                                return false;
                            }
                        }

                        // Each frame index has its own object number, 3 to 7, and its own record
                        // type.
                        if (FrameNumber == 0)
                        {
                            MarkBackWardFrame1_t obj;
                            obj.StartOfFrame = BackWardFrames[FrameNumber, 1];
                            obj.EndOfFrame = BackWardFrames[FrameNumber, 2];
                           
                            // The device write's result is discarded. The method returns true once
                            // the slot is recorded locally.
                            DaliBuster2CommStack.Instance(device_id).Write(NR_AWG, DEF, ObjectDictionary.OID_MARK_BACKWARDFRAME1, obj.Serialize());
                        }
                        else if (FrameNumber == 1)
                        {
                            MarkBackWardFrame2_t obj;
                            obj.StartOfFrame = BackWardFrames[FrameNumber, 1];
                            obj.EndOfFrame = BackWardFrames[FrameNumber, 2];

                            DaliBuster2CommStack.Instance(device_id).Write(NR_AWG, DEF, ObjectDictionary.OID_MARK_BACKWARDFRAME2, obj.Serialize());
                        }
                        else if (FrameNumber == 2)
                        {
                            MarkBackWardFrame3_t obj;
                            obj.StartOfFrame = BackWardFrames[FrameNumber, 1];
                            obj.EndOfFrame = BackWardFrames[FrameNumber, 2];

                            DaliBuster2CommStack.Instance(device_id).Write(NR_AWG, DEF, ObjectDictionary.OID_MARK_BACKWARDFRAME3, obj.Serialize());
                        }
                        else if (FrameNumber == 3)
                        {
                            MarkBackWardFrame4_t obj;
                            obj.StartOfFrame = BackWardFrames[FrameNumber, 1];
                            obj.EndOfFrame = BackWardFrames[FrameNumber, 2];

                            DaliBuster2CommStack.Instance(device_id).Write(NR_AWG, DEF, ObjectDictionary.OID_MARK_BACKWARDFRAME4, obj.Serialize());
                        }
                        else if (FrameNumber == 4)
                        {
                            MarkBackWardFrame5_t obj;
                            obj.StartOfFrame = BackWardFrames[FrameNumber, 1];
                            obj.EndOfFrame = BackWardFrames[FrameNumber, 2];

                            DaliBuster2CommStack.Instance(device_id).Write(NR_AWG, DEF, ObjectDictionary.OID_MARK_BACKWARDFRAME5, obj.Serialize());
                        }
                        else
                        {
                            return false;
                        }

                        return true;

                    }
                    return false;
                }
                
                public bool Start()
                {
                    if (IsAWGToBeUsed == false)
                    {
                        // Outside waveform mode, start goes to object 1 of the injector-start
                        // group with id 0 in the payload. Standard injectors use object 0 and
                        // carry their own id.
                        return DaliBuster2CommStack.Instance(device_id).Write(NR_INJECTOR_START, DEF, 1, new ObjInjectorStart_t(0).Serialize());
                    }
                    // Waveform start sequence: set the pin, clear the status, then poll until the
                    // output is reported. The DAC path is switched off on both exits.
                    uint dacEnable = 1;
                    // Waveform Start relies on Save having uploaded the samples and enabled the
                    // DAC path. Here only the remote DAC enable is written again before the status
                    // is cleared.
                    DaliBuster2CommStack.Instance(device_id).WriteUInt32(NR_REMOTE_SERVICE, DEF, ObjectDictionary.OID_REMOTE_DAC_ENABLE, dacEnable);
                    ushort AWG_Status = 0;
                    DaliBuster2CommStack.Instance(device_id).WriteUInt16(NR_ADC_DAC, DEF, ObjectDictionary.OID_TRIGGER_DAC_ADC, AWG_Status);

                    ushort Status = (ushort)AWGStatus.IdleWaitingForOutput;
                    Int32 rearmCount = 0;

                    Stopwatch watch = new Stopwatch();
                    watch.Start();

                    
                    while (DaliBuster2CommStack.Instance(device_id).ReadUInt16(NR_ADC_DAC, DEF, ObjectDictionary.OID_TRIGGER_DAC_OUTPUT_DONE, out Status))
                    {
                        // Any status other than IdleWaitingForOutput keeps the loop polling.
                        if (Status == (ushort)AWGStatus.IdleWaitingForOutput)
                        {
                            Status = (ushort)AWGStatus.Idle;
                            UInt64 Timestamp = 0;
                            DaliBuster2CommStack.Instance(device_id).ReadUInt64(NR_ADC_DAC, DEF, ObjectDictionary.OID_TRIGER_GET_DAC_TIMESTAMP, out Timestamp);
                            break;
                           
                        }

                        Thread.Sleep(20);
                        // After 60 s the device is re-armed, up to three times. Because elapsed
                        // time is not reset, later retries follow every ~90 ms. The loop also
                        // ends, reporting success, when a status read fails.
                        if ((watch.ElapsedMilliseconds >= 60000) && (rearmCount < 3))
                        {
                            
                            // Re-arming writes 0xFFF to the DAC diagnostic object. That object
                            // also holds the value set through DaliPowerSupply.VoltageAWG or
                            // ClampVoltageAWG, whose cached getters are not updated.
                            DaliBuster2CommStack.Instance(device_id).WriteUInt16(NR_REMOTE_SERVICE, DEF, ObjectDictionary.OID_REMOTE_DAC_DIAGNOSTIC, 0xFFF);
                            Thread.Sleep(20);
                            DaliBuster2CommStack.Instance(device_id).WriteUInt32(NR_REMOTE_SERVICE, DEF, ObjectDictionary.OID_REMOTE_DAC_ENABLE, dacEnable);
                            DaliBuster2CommStack.Instance(device_id).WriteUInt16(NR_ADC_DAC, DEF, ObjectDictionary.OID_TRIGGER_DAC_ADC, AWG_Status);
                            Thread.Sleep(50);
                            rearmCount++;
                           
                        }
                        else if(rearmCount >= 3)
                        {
                            DaliBuster2CommStack.Instance(device_id).WriteUInt16(NR_ADC_DAC, DEF, ObjectDictionary.OID_AWG_AS_IDALI, 0);
                            return false;
                        }
                    }
                  
                    // Both exits write 0 only to AWG_AS_IDALI. The two remote DAC enables written
                    // by EnableDACForAWGCommunication keep their values.
                    DaliBuster2CommStack.Instance(device_id).WriteUInt16(NR_ADC_DAC, DEF, ObjectDictionary.OID_AWG_AS_IDALI, 0);
                    return true;
                }

                public bool Save()
                {
                    // In waveform mode, WaveForm_AWG is converted to DAC counts and uploaded in
                    // 20-sample chunks. Otherwise Data goes to the freestyle injector as one
                    // parameter record followed by 50-byte packets.
                    if (IsAWGToBeUsed==true)
                    {
                      
                        // This adapter check runs on every waveform Save. A failure returns false
                        // before anything is written to the device.
                        if (IsZentevikDALITesterConnected() == false)
                        {
                            Base.Logger.Instance.Log(Base.Severity.Error, "FreestyleInjectorImpl::Save", "DaliAdapter doesn not support AWG. Ensure that Zentevik DALI Tester is connected.");
                            return false;
                        }

                        short BytesToDAC = 0;
                         
                        double AWG_Input_Voltage_High = 20.701679999999996;
                        double AWG_Input_Voltage_Low = 24.39;

                        // The second assignment replaces the first, so only the 24.39 reference is
                        // used for the scaling.
                        BytesToDAC = (short)((4095 * V_High) / (AWG_Input_Voltage_High * 1000));
                        BytesToDAC = (short)((4095 * V_High) / (AWG_Input_Voltage_Low * 1000));

                        // With the default V_High of 16000 and V_Low of 0, BytesToDAC is 4095 *
                        // 16000 / 24390 = 2686 after truncation. A sample of 1.0 then becomes 2686
                        // counts and a sample of 0.5 becomes 1343.
                        WaveForm_shorts_AWG = new ushort[WaveForm_AWG.Length];
                        for (Int64 i = 0; i < WaveForm_AWG.Length; ++i)
                        {
                            // Each normalized sample is scaled to DAC counts for the V_High..V_Low
                            // span. When V_Low is non-zero, a fixed offset is added.
                            WaveForm_shorts_AWG[i] = (ushort)(WaveForm_AWG[i]* (V_High - V_Low) * BytesToDAC / V_High);
                          
                            if (V_Low != 0)
                            {
                                ushort init_shift;
                                // Example: V_Low 2000 adds 4095 * 2000 / 24390 = 335 counts, after
                                // truncation, to every sample.
                                init_shift = (ushort)((4095 * V_Low) / (AWG_Input_Voltage_Low * 1000));
                                WaveForm_shorts_AWG[i] += init_shift;
                            }
                          
                        }

                        // The device's write and read indices are both reset to 0 before the first
                        // chunk, so every upload starts writing at index 0.
                        uint writeIndex = 0;
                        uint readIndex = 0;
                        AWG_t AWGValue = new AWG_t();
                        AWGValue.Serialize();

                        AWGValue.number_of_samples = 20;
                        DaliBuster2CommStack.Instance(device_id).WriteUInt32(NR_AWG, DEF, ObjectDictionary.OID_AWG_WRITE_INDEX, writeIndex);
                        DaliBuster2CommStack.Instance(device_id).WriteUInt32(NR_AWG, DEF, ObjectDictionary.OID_AWG_READ_INDEX, readIndex);
                        AWGValue.samples = new ushort[20];
                        uint samplesLeft = (uint)WaveForm_shorts_AWG.Length;
                        uint sampleCursor = (uint)WaveForm_shorts_AWG.Length;
                        uint fullChunkSamples = 0;
                        // The waveform is sent in chunks of 20 samples. fullChunkSamples is the
                        // largest multiple of 20. Example: 47 samples give two full chunks followed
                        // by a tail of 7.
                        fullChunkSamples = samplesLeft - (samplesLeft % 20);
                        while ((samplesLeft / 20) > 0)
                        {
                            AWGValue.sample_number = 1;
                            AWGValue.number_of_samples = 20;
                            for (int i = 0; i < 20; ++i)
                            {
                                // sampleCursor begins equal to the length, so this index starts at
                                // 0 and walks forward through the samples.
                                AWGValue.samples[i] = WaveForm_shorts_AWG[sampleCursor - WaveForm_shorts_AWG.Length];
                                sampleCursor += 1;
                            }

                            // The buffering start flag is written at most once, because
                            // fullChunkSamples is cleared after it is written. It is not written
                            // when the length is an exact multiple of 20.
                            if (samplesLeft > fullChunkSamples)
                            {
                                uint StartBuffering = 1;
                                DaliBuster2CommStack.Instance(device_id).WriteUInt32(NR_ADC_DAC, DEF, 8, StartBuffering);
                                // After the first write, fullChunkSamples is 0, so each later full
                                // chunk also has samplesLeft above it and writes the flag again.
                                // With 47 samples, the flag is written before each of the two full
                                // chunks.
                                fullChunkSamples = 0;
                            }
                         
                            // Chunk write results are discarded, so waveform Save returns true
                            // once all chunks have been sent.
                            DaliBuster2CommStack.Instance(device_id).Write(NR_AWG, DEF, ObjectDictionary.OID_AWG, AWGValue.Serialize());
                            samplesLeft = samplesLeft - 20;
                            
                        }

                        uint tailSampleCount;
                        if ((tailSampleCount = (samplesLeft % 20)) > 0)
                        {
                            AWGValue.sample_number = 1;
                            // Example: 47 samples leave samplesLeft at 7 after the loop, so one
                            // tail chunk with number_of_samples 7 follows. Only its first 7 array
                            // entries are refreshed, and the other 13 keep values from the
                            // previous chunk.
                            AWGValue.number_of_samples = (byte)tailSampleCount;
                            for (int i = 0; i < tailSampleCount; ++i)
                            {
                                AWGValue.samples[i] = WaveForm_shorts_AWG[sampleCursor - WaveForm_shorts_AWG.Length];
                                sampleCursor += 1;
                            }
                           
                            DaliBuster2CommStack.Instance(device_id).Write(NR_AWG, DEF, ObjectDictionary.OID_AWG, AWGValue.Serialize());
                         

                        }
                        // After the upload, the DAC path stays enabled until Reset or Recall turns
                        // it off.
                        EnableDACForAWGCommunication();
                        return true;
                    }
                    else if (IsAWGToBeUsed == false)
                    {
                        // numBytes may not exceed the buffer, because the packet loop below reads
                        // Data up to numBytes.
                        if (Data == null || numBytes > Data.Length)
                            return false;
                       
                        // The frame must end on a high element. If the last byte lacks bit 7, one
                        // high tick (0x81) is appended and numBytes follows the new length.
                        if (Data.Length > 0 && (Data[Data.Length - 1] & 0x80) != 0x80)
                        {
                            IEnumerable<byte> t = Data.Concat(new byte[1] { (byte)0x81 });
                            Data = t.ToArray();
                            numBytes = (ushort)Data.Length;
                        }

                        // Parameters go to object 0 and data packets to object 1 of the freestyle
                        // group. Recall reads them back from the same two objects.
                        ObjFreestyleInjectorParams_t parms = new ObjFreestyleInjectorParams_t();
                        parms.numBytes = numBytes;
                        parms.inter_inj_time = inter_inj_time;
                        parms.repeat = repeat;
                        parms.startDelay = startDelay;
                       
                        bool result = DaliBuster2CommStack.Instance(device_id).Write(NR_FREESTYLE_INJECTOR, DEF, 0, parms.Serialize());
                        if (!result)
                            return result;

                        // One packet buffer is reused for every packet. After a short final
                        // packet, the entries past NumberOfBytes still hold bytes from the packet
                        // before it.
                        var data = new ObjFreestyleInjectorData_t();
                        data.Data = new byte[50];
                        int cnt = 0;
                        int N = MaxFreestylePackets;
                        // Data is sent in packets of 50 bytes, numbered from 0, with at most
                        // MaxFreestylePackets (30) packets. That gives the 1500-byte limit checked
                        // in the Append methods. A short packet ends the transfer. When the length is
                        // an exact multiple of 50, the final empty packet is not written.
                        for (int iLoop = 0; iLoop < N; ++iLoop)
                        {
                            data.packetNumber = (byte)iLoop;
                            data.NumberOfBytes = 0;
                            for (int i = 0; i < 50; ++i)
                            {
                                if (cnt >= numBytes)
                                    break;
                                data.Data[i] = Data[cnt++];
                                data.NumberOfBytes++;
                            }
                            // Example: 120 bytes are sent as packets 0 and 1 with 50 bytes each
                            // and packet 2 with 20, after which the loop stops. With numBytes 0,
                            // only the parameter record is written and the result of that write is
                            // returned.
                            if (data.NumberOfBytes > 0)
                                result = DaliBuster2CommStack.Instance(device_id).Write(NR_FREESTYLE_INJECTOR, DEF, 1, data.Serialize());
                            if (!result)
                                return result;
                            if (data.NumberOfBytes < 50)
                                break;
                        }

                        return result;
                    }
                    return false;
                }
                
                public bool Recall()
                {
                    // Waveform Recall reads nothing back. It empties both waveform buffers,
                    // enables the DAC path, runs the same status wait as Start and then disables
                    // the DAC path, so it can block for a minute or more.
                    if (IsAWGToBeUsed == true)
                    {
                        WaveForm_AWG = new double[0];
                       
                        WaveForm_shorts_AWG = new ushort[0];
                        EnableDACForAWGCommunication();
                        ushort AWG_Status = 0;
                        DaliBuster2CommStack.Instance(device_id).WriteUInt16(NR_ADC_DAC, DEF, ObjectDictionary.OID_TRIGGER_DAC_ADC, AWG_Status);
                        ushort Status = 5;
                        Int32 rearmCount = 0;

                        Stopwatch watch = new Stopwatch();
                        watch.Start();


                        while (DaliBuster2CommStack.Instance(device_id).ReadUInt16(NR_ADC_DAC, DEF, ObjectDictionary.OID_TRIGGER_DAC_OUTPUT_DONE, out Status))
                        {
                            // Poll for status 1 every 20 ms; after 60 s the device is re-armed, at
                            // most three times, before giving up. The loop also ends when a status
                            // read fails.
                            if (Status == (ushort)AWGStatus.IdleWaitingForOutput)
                            {
                                Status = (ushort)AWGStatus.Idle;
                                UInt64 Timestamp = 0;
                                DaliBuster2CommStack.Instance(device_id).ReadUInt64(NR_ADC_DAC, DEF, ObjectDictionary.OID_TRIGER_GET_DAC_TIMESTAMP, out Timestamp);
                                
                                break;

                            }

                            Thread.Sleep(20);
                            if ((watch.ElapsedMilliseconds >= 60000) && (rearmCount < 3))
                            {
                                DaliBuster2CommStack.Instance(device_id).WriteUInt16(NR_REMOTE_SERVICE, DEF, ObjectDictionary.OID_REMOTE_DAC_DIAGNOSTIC, 0xFFF);
                                Thread.Sleep(20);
                                uint dacEnable = 1;
                                DaliBuster2CommStack.Instance(device_id).WriteUInt32(NR_REMOTE_SERVICE, DEF, ObjectDictionary.OID_REMOTE_DAC_ENABLE, dacEnable);
                                DaliBuster2CommStack.Instance(device_id).WriteUInt16(NR_ADC_DAC, DEF, ObjectDictionary.OID_TRIGGER_DAC_ADC, AWG_Status);
                                Thread.Sleep(50);
                                rearmCount++;

                            }
                            else if (rearmCount >= 3)
                            {
                                DisableDACForAWGCommunication();
                                return false;
                            }
                        }

                        // Unlike Start, both exits here call DisableDACForAWGCommunication, which
                        // writes 0 to all three settings.
                        DisableDACForAWGCommunication();
                        return true;
                    }

                    var data = new ObjFreestyleInjectorParams_t().Serialize();
                    bool result = DaliBuster2CommStack.Instance(device_id).Read(NR_FREESTYLE_INJECTOR, DEF, 0, ref data);
                    ObjFreestyleInjectorParams_t parms = Base.Serialization.Deserialize<ObjFreestyleInjectorParams_t>(data);

                    inter_inj_time = parms.inter_inj_time;
                    numBytes = parms.numBytes;
                    repeat = parms.repeat;
                    startDelay = parms.startDelay;

                    // Recall reserves the full 1500-byte buffer and reads the packets back as Save
                    // wrote them, 50 bytes each, until a short packet.
                    Data = new byte[1500];
                    // The packet loop mirrors Save: at most MaxFreestylePackets reads from object
                    // 1, stopping at the first packet shorter than 50 bytes.
                    const int periods = DaliBuster2.MaxFreestylePackets;
                    data = new ObjFreestyleInjectorData_t().Serialize();
                    for (int cnt = 0; cnt < periods; ++cnt)
                    {
                        // The packet number is written into the first byte of the request buffer
                        // before each read. That buffer still holds the previous reply.
                        data[0] = (byte)cnt;
                        result = DaliBuster2CommStack.Instance(device_id).Read(NR_FREESTYLE_INJECTOR, DEF, 1, ref data);
                        if (!result)
                        {
                            // A failed packet read returns false after the parameters have already
                            // been applied and the earlier packets copied into Data.
                            return result;
                        }
                        ObjFreestyleInjectorData_t packet = Base.Serialization.Deserialize<ObjFreestyleInjectorData_t>(data);
                        // Packet cnt lands at offset cnt * 50, matching Save's numbering. For
                        // example, packet 2 fills Data from index 100. Bytes beyond numBytes stay
                        // 0.
                        Array.Copy(packet.Data, 0, Data, cnt * 50, packet.NumberOfBytes);
                        if (packet.NumberOfBytes < 50)
                            break;
                    }
                  
                    return true;
                }

                /// <summary>
                /// Clears both waveform buffers and leaves waveform mode. The DAC path is switched
                /// off only on a qualifying adapter. Repeat defaults to 1.
                /// </summary>
                public bool Reset()
                {
                    WaveForm_AWG = new double[0];
                    WaveForm_shorts_AWG = new ushort[0];
                
                    if (IsZentevikDALITesterConnected())
                    {
                        DisableDACForAWGCommunication();
                                    
                    }
                    IsAWGToBeUsed = false;
                    // All five backward-frame slots are cleared, so marking can start again at
                    // frame 0.
                    BackWardFrames = new uint[5, 3];
                    Data = new byte[0];
                    numBytes = 0;
                    // repeat goes back to 1 and the other timing fields to 0. The device-side
                    // freestyle records do not change until the next Save.
                    repeat = 1;
                    startDelay = 0;
                    inter_inj_time = 0;
                    return true;
                }

                /// <summary>
                /// Writes 1 to AWG_AS_IDALI, the remote DAC enable and the freestyle trigger DAC
                /// enable, in that order. Save calls it after uploading, and waveform Recall calls
                /// it before its status wait. DisableDACForAWGCommunication writes the same three
                /// objects back to 0 in reverse order.
                /// </summary>
                public void EnableDACForAWGCommunication()
                {
                    DaliBuster2CommStack.Instance(device_id).WriteUInt16(NR_ADC_DAC, DEF, ObjectDictionary.OID_AWG_AS_IDALI, 1);
                    DaliBuster2CommStack.Instance(device_id).WriteUInt32(NR_REMOTE_SERVICE, DEF, ObjectDictionary.OID_REMOTE_DAC_ENABLE, 1);
                    DaliBuster2CommStack.Instance(device_id).WriteUInt32(NR_REMOTE_SERVICE, DEF, ObjectDictionary.OID_REMOTE_FREESTYLETRIGGER_DAC_ENABLE, 1);

                }

                public void DisableDACForAWGCommunication()
                {
                    DaliBuster2CommStack.Instance(device_id).WriteUInt32(NR_REMOTE_SERVICE, DEF, ObjectDictionary.OID_REMOTE_DAC_ENABLE, 0);
                    DaliBuster2CommStack.Instance(device_id).WriteUInt32(NR_REMOTE_SERVICE, DEF, ObjectDictionary.OID_REMOTE_FREESTYLETRIGGER_DAC_ENABLE, 0);
                    DaliBuster2CommStack.Instance(device_id).WriteUInt16(NR_ADC_DAC, DEF, ObjectDictionary.OID_AWG_AS_IDALI, 0);
                }

                /// <summary>
                /// An adapter qualifies when it reports the application name "DaliBuster2" and a
                /// non-zero version. Below version 1.0.7 it is accepted without further checks.
                /// From 1.0.7 on, the lite flag byte must be 0.
                /// </summary>
                public bool IsZentevikDALITesterConnected()
                {
                    bool res;
                    string appName = "?";
                    DaliBuster2CommStack.Instance(device_id).ReadString(NR_APP, DEF, NO_APP_NAME, out appName);
                    if (appName != "DaliBuster2")
                        return false;
                   
                    Version daliAdapterAppVersion = new Version(DaliBuster2CommStack.Instance(device_id).GetVersion());
                    if (daliAdapterAppVersion.CompareTo(new Version("0.0.0.0")) == 0)
                    {
                        res = false;
                    }
                    else if (daliAdapterAppVersion.CompareTo(new Version("1.0.7")) < 0)
                    {
                        res = true;
                    }
                    else
                    {
                        byte liteFlag;
                        DaliBuster2CommStack.Instance(device_id).ReadByte(NR_APP, DEF, NO_APP_DB2LITE, out liteFlag);
                        res = (liteFlag == 0);
                    }
                    return res;
                }
         
                /// <summary>
                /// Adds data bits only, to the tick stream in Data, with no start bit or stop
                /// condition. Each half takes the Dali_OFF time rounded to ticks.
                /// </summary>
                public bool AppendBits(string bits)
                {
                    IDaliObject obj = new Dali_OFF();
                    var success = true;
                    // Build a string containing the frame
                    var reg = new System.Text.RegularExpressions.Regex(@"[01]+");
                    // The pattern only needs one 0 or 1 somewhere in the string. Other characters
                    // pass the check and are then skipped by the loop.
                    if (!reg.Match(bits).Success)
                    {
                        Base.Logger.Instance.Log(Base.Severity.Warning, "AppendBits", "Invalid input. Only 0s and 1s allowed");
                        return false;
                    }
                    // Once success is false, the remaining characters are skipped, because each
                    // branch tests success before appending.
                    foreach (var c in bits)
                    {
                        // '0' is sent as idle then pulse, and '1' as pulse then idle, each half
                        // using the Dali_OFF times. Only the result of the second append is kept
                        // for each bit.
                        if (c == '0' && success)
                        {
                            success = AppendIdle(obj.HighTime);
                            success = AppendPulse(obj.LowTime);
                        }
                        else if (c == '1' && success)
                        {
                            success = AppendPulse(obj.LowTime);
                            success = AppendIdle(obj.HighTime);
                        }
                    }
                    return success;
                }
               
                /// <summary>
                /// Each call reallocates WaveForm_AWG through Array.Resize and copies the existing
                /// samples. Example: 2400 µs adds 2400 samples of 1.0 and switches the injector to
                /// waveform mode.
                /// </summary>
                public void AppendIdleAWG(ulong idleTimeInMicroSeconds)
                {
                    ulong OldArrayLength = 0;
                    Int32 WaveFormLength = WaveForm_AWG.Length;
                    OldArrayLength = (WaveForm_AWG.Length == 0) ? 0 : (ulong)WaveFormLength;
                    Array.Resize<double>(ref WaveForm_AWG, WaveFormLength + (int)idleTimeInMicroSeconds);

                    // Samples are normalized to 0..1 and appended at one sample per microsecond of
                    // requested time.
                    for (ulong i = 0; i < idleTimeInMicroSeconds; ++i)
                        WaveForm_AWG[OldArrayLength + i] = 1.0;
                    IsAWGToBeUsed = true;
                }
               
                public void AppendAWG(ulong[] timeInMicroSeconds)
                {
                    // Example: {100, 200} adds 1 + 100 low samples and then 1 + 200 high samples,
                    // 302 in all.
                    for (int toggle = 0; toggle < timeInMicroSeconds.Length; ++toggle)
                    {
                        // Even entries are low periods and odd entries are high periods, each with
                        // a 1 µs ramp. The sequence therefore always starts low.
                        if ((toggle % 2) == 0)
                            AppendLowAndHoldAWG(1, timeInMicroSeconds[toggle]);
                        else
                            AppendHighAndHoldAWG(1, timeInMicroSeconds[toggle]);
                    }
                }

                /// <summary>
                /// Adds a start bit and the 2400 µs stop condition around the object's bits.
                /// </summary>
                public void AppendAWG(IDaliObject obj)
                {
                    AppendAWG(obj, true, true);
                }

                public void AppendAWG(IDaliObject obj, bool insertStartBit, bool insertStopCondition)
                {
                    // The address bits come first, then Instance for any frame that is not 16
                    // bits, then the opcode.
                    string data = Utilities.Utils.ToBinString(obj.Address);
                    if (obj.NumberBitForwardFrame == 16)
                    {
                        data += Utilities.Utils.ToBinString(obj.Opcode);
                    }
                    else
                    {
                        data += Utilities.Utils.ToBinString(obj.Instance) + Utilities.Utils.ToBinString(obj.Opcode);
                    }
                    if (insertStartBit) data = "1" + data;
                    // AppendBitsAWG shapes the bits with the Dali_OFF half-bit times and 1 µs
                    // ramps, continuing from the waveform's current last level.
                    AppendBitsAWG(data);
                    if (insertStopCondition == true)
                    {
                        // The stop condition totals 2400 µs of idle. When the last bit ends high,
                        // that bit's high half already counts toward it.
                        if (data.EndsWith("1"))
                            AppendIdleAWG((ulong)((2400 - obj.HighTime)));
                        else
                            AppendIdleAWG(2400);
                    }
                }

                /// <summary>
                /// Adds a start bit and the 2400 µs stop condition, with caller-given half-bit
                /// times for each byte.
                /// </summary>
                public void AppendAWG(byte[] dataBytes, ulong[] halfBitTimeHighPerByteInMicroSeconds, ulong[] halfBitTimeLowPerByteInMicroSeconds)
                {
                    AppendAWG(dataBytes, true, true, halfBitTimeHighPerByteInMicroSeconds, halfBitTimeLowPerByteInMicroSeconds);
                }

                /// <summary>
                /// The start bit is a low then a high half, each StartBitTime long with 1 µs ramps.
                /// Each byte is then shaped with its own entry of the two time arrays, so both
                /// arrays need at least dataBytes.Length entries.
                /// </summary>
                public void AppendAWG(byte[] dataBytes, bool insertStartBit, bool insertStopCondition, ulong[] halfBitTimeHighPerByteInMicroSeconds, ulong[] halfBitTimeLowPerByteInMicroSeconds)
                {
                    IDaliObject Obj = new Dali_OFF();
                    // The start bit uses the mean of the default high and low half-bit times for
                    // both halves.
                    uint StartBitTime = (uint)(Obj.HighTime + Obj.LowTime) / 2;
                    if (insertStartBit == true)
                    {
                        AppendLowAndHoldAWG(1, StartBitTime);
                        AppendHighAndHoldAWG(1, StartBitTime);
                    }
                    for (int i = 0; i < dataBytes.Length; ++i)
                    {
                        string DataBitInString = Utilities.Utils.ToBinString(dataBytes[i]);
                        AppendBitsAWG(DataBitInString, 1, 1, halfBitTimeHighPerByteInMicroSeconds[i], halfBitTimeLowPerByteInMicroSeconds[i]);
                    }
                    if (insertStopCondition == true)
                    {
                        // Unlike the object overload, this compares the whole last byte with 1
                        // rather than its last bit.
                        if (dataBytes[dataBytes.Length - 1] == 1)
                            AppendIdleAWG((ulong)(2400 - halfBitTimeHighPerByteInMicroSeconds[dataBytes.Length - 1]));
                        else
                            AppendIdleAWG(2400);
                    }
                }
                
                /// <summary>
                /// Appends FallTime ramp samples that step down from 1, then pulseTime samples at
                /// 0. The call (1, 400) adds 401 samples, all 0, because a 1-sample ramp already
                /// reaches 0.
                /// </summary>
                public void AppendLowAndHoldAWG(ulong FallTimeInMicroSeconds, ulong pulseTimeInMicroSeconds)
                {
                    ulong RampTime = FallTimeInMicroSeconds;

                    ulong OldArrayLength = 0;
                    Int32 WaveFormLength = WaveForm_AWG.Length;
                    OldArrayLength = (WaveForm_AWG.Length == 0) ? 0 : (ulong)WaveFormLength;
                   
                    // FallTimeInMicroSeconds must be at least 1. The slot at OldArrayLength is
                    // written before the ramp loop, and a zero-length ramp adds no such slot.
                    Array.Resize<double>(ref WaveForm_AWG, WaveFormLength + (int)RampTime);

                    WaveForm_AWG[OldArrayLength] = 1;
                    // Fall ramp of RampTime samples, each one step of 1/RampTime below the last,
                    // starting from 1. Example: RampTime 4 gives 0.75, 0.5, 0.25, 0.
                    for (ulong i = 0; i < RampTime; ++i)
                    {
                        if (i == 0)
                            WaveForm_AWG[OldArrayLength + i] = WaveForm_AWG[OldArrayLength + i] - (1.0 / RampTime);
                        else
                            WaveForm_AWG[OldArrayLength + i] = WaveForm_AWG[OldArrayLength + i - 1] - (1.0 / RampTime);

                    }

                    WaveFormLength = WaveForm_AWG.Length;
                    OldArrayLength = (WaveForm_AWG.Length == 0) ? 0 : (ulong)WaveFormLength;
                    Array.Resize<double>(ref WaveForm_AWG, WaveFormLength + (int)pulseTimeInMicroSeconds);

                    for (ulong i = 0; i < pulseTimeInMicroSeconds; ++i)
                        WaveForm_AWG[OldArrayLength + i] = 0;
                    IsAWGToBeUsed = true;
                }
               
                /// <summary>
                /// Reverses the order of AppendLowAndHoldAWG: the low hold comes first and the rise
                /// ramp last. The waveform therefore ends at the top of the ramp rather than on a
                /// held level.
                /// </summary>
                public void AppendHoldAndHighAWG(ulong RiseTimeInMicroSeconds, ulong pulseTimeInMicroSeconds)
                {

                    ulong OldArrayLength = 0;
                    Int32 WaveFormLength = WaveForm_AWG.Length;
                    OldArrayLength = (WaveForm_AWG.Length == 0) ? 0 : (ulong)WaveFormLength;
                    Array.Resize<double>(ref WaveForm_AWG, WaveFormLength + (int)pulseTimeInMicroSeconds);
                    for (ulong i = 0; i < pulseTimeInMicroSeconds; ++i)
                        WaveForm_AWG[OldArrayLength + i] = 0;

                    ulong RampTime = RiseTimeInMicroSeconds;
                    WaveFormLength = WaveForm_AWG.Length;
                    OldArrayLength = (WaveForm_AWG.Length == 0) ? 0 : (ulong)WaveFormLength;
                    Array.Resize<double>(ref WaveForm_AWG, WaveFormLength + (int)RampTime);
                    // RiseTimeInMicroSeconds must be at least 1, for the same reason as in
                    // AppendLowAndHoldAWG: this slot exists only when the ramp has length.
                    WaveForm_AWG[OldArrayLength] = 0;

                    // Rise ramp from 0 upward in steps of 1/RampTime. It ends at 1 only up to
                    // floating-point rounding, which matters for the exact ==1 checks in
                    // AppendBitsAWG.
                    for (ulong i = 0; i < RampTime; ++i)
                    {
                        if (i == 0)
                            WaveForm_AWG[OldArrayLength + i] = 1.0 / RampTime;
                        else
                            WaveForm_AWG[OldArrayLength + i] = WaveForm_AWG[OldArrayLength + i - 1] + (1.0 / RampTime);

                    }
                    IsAWGToBeUsed = true;
                }
              
                /// <summary>
                /// Low-only counterpart of AppendIdleAWG with no ramp, so the level jumps straight
                /// to 0 from whatever came before.
                /// </summary>
                public void AppendPulseAWG(ulong pulseTimeInMicroSeconds)
                {
                   
                    ulong OldArrayLength = 0;
                    Int32 WaveFormLength = WaveForm_AWG.Length;
                    OldArrayLength = (WaveForm_AWG.Length == 0) ? 0 : (ulong)WaveFormLength;
                    Array.Resize<double>(ref WaveForm_AWG, WaveFormLength + (int)pulseTimeInMicroSeconds);

                    for (ulong i = 0; i < pulseTimeInMicroSeconds; ++i)
                        WaveForm_AWG[OldArrayLength + i] = 0;
                    IsAWGToBeUsed = true;
                  
                }
              
                /// <summary>
                /// A ramp from 1/RampTime up to about 1, then idleTime samples of exactly 1.0, so
                /// the waveform ends on a value that AppendBitsAWG treats as high. The call (1,
                /// 400) adds 401 samples, all 1.0.
                /// </summary>
                public void AppendHighAndHoldAWG(ulong RiseTimeInMicroSeconds, ulong idleTimeInMicroSeconds)
                {

                    ulong RampTime = RiseTimeInMicroSeconds;

                    ulong OldArrayLength = 0;
                    Int32 WaveFormLength = WaveForm_AWG.Length;
                    OldArrayLength = (WaveForm_AWG.Length == 0) ? 0 : (ulong)WaveFormLength;
                    Array.Resize<double>(ref WaveForm_AWG, WaveFormLength + (int)RampTime);

                    for (ulong i = 0; i < RampTime; ++i)
                    {
                        if (i == 0)
                            WaveForm_AWG[OldArrayLength + i] = 1.0 / RampTime;
                        else
                            WaveForm_AWG[OldArrayLength + i] = WaveForm_AWG[OldArrayLength + i - 1] + (1.0 / RampTime);

                    }
                    WaveFormLength = WaveForm_AWG.Length;
                    OldArrayLength = (WaveForm_AWG.Length == 0) ? 0 : (ulong)WaveFormLength;
                    Array.Resize<double>(ref WaveForm_AWG, WaveFormLength + (int)idleTimeInMicroSeconds);

                    for (ulong i = 0; i < idleTimeInMicroSeconds; ++i)
                        WaveForm_AWG[OldArrayLength + i] = 1.0;
                    IsAWGToBeUsed = true;
                }
           
                public bool AppendBitsAWG(string bits)
                {
                    IDaliObject obj = new Dali_OFF();
                    
                    // Build a string containing the frame
                    var reg = new System.Text.RegularExpressions.Regex(@"[01]+");
                    if (!reg.Match(bits).Success)
                    {
                        Base.Logger.Instance.Log(Base.Severity.Warning, "AppendBits", "Invalid input. Only 0s and 1s allowed");
                        return false;
                    }
                    // Example on an empty waveform, with Dali_OFF times H and L: "10" first adds L
                    // zeros, a one-sample rise to 1.0 and H samples of 1.0 for the 1. The 0 then
                    // adds H more samples of 1.0, one sample at 0 and L zeros, ending low.
                    foreach (var c in bits)
                    {
                        // The segments chosen depend on the level of the last sample. This keeps a
                        // '0' (high then low) continuous with what precedes it. An empty waveform
                        // counts as idle high.
                        if (c == '0')
                        {
                            if (WaveForm_AWG.Length == 0)
                            {
                                AppendIdleAWG(obj.HighTime);
                                AppendLowAndHoldAWG(1, obj.LowTime);
                            }
                            else if (WaveForm_AWG[WaveForm_AWG.Length - 1] == 0)
                            {
                                AppendHighAndHoldAWG(1, obj.HighTime);
                                AppendLowAndHoldAWG(1, obj.LowTime);
                            }
                            else if (WaveForm_AWG[WaveForm_AWG.Length - 1] == 1)
                            {
                                AppendIdleAWG(obj.HighTime);
                                AppendLowAndHoldAWG(1, obj.LowTime);
                            }
                        }
                        // A '1' is low then high. When the waveform already ends low, it is
                        // extended with a hold and a rise instead of an extra fall.
                        if (c == '1')
                        {
                            if (WaveForm_AWG.Length == 0)
                            {
                                AppendPulseAWG(obj.LowTime);
                                AppendHighAndHoldAWG(1, obj.HighTime);
                            }
                            else if (WaveForm_AWG[WaveForm_AWG.Length - 1] == 1)
                            {
                                AppendLowAndHoldAWG(1, obj.LowTime);
                                AppendHighAndHoldAWG(1, obj.HighTime);
                            }
                            else if (WaveForm_AWG[WaveForm_AWG.Length - 1] == 0)
                            {
                                AppendHoldAndHighAWG(1, obj.LowTime);
                                AppendIdleAWG(obj.HighTime);
                            }
                        }
                    }
                    return true;
                }
                
                /// <summary>
                /// Uses the same level-following scheme with caller-given ramps and half-bit times.
                /// Unlike the fixed-time overload, a 1 on an empty waveform starts with a fall ramp
                /// from 1 instead of a plain low hold. Both RiseTime and FallTime must be at least
                /// 1.
                /// </summary>
                public bool AppendBitsAWG(string bits, ulong RiseTime, ulong FallTime, ulong halfBitTimeHighInMicroSeconds, ulong halfBitTimeLowInMicroSeconds)
                {

                    // Build a string containing the frame
                    var reg = new System.Text.RegularExpressions.Regex(@"[01]+");
                    if (!reg.Match(bits).Success)
                    {
                        Base.Logger.Instance.Log(Base.Severity.Warning, "AppendBits", "Invalid input. Only 0s and 1s allowed");
                        return false;
                    }
                    foreach (var c in bits)
                    {
                        if (c == '0')
                        {
                            if (WaveForm_AWG.Length == 0)
                            {
                                AppendIdleAWG(halfBitTimeHighInMicroSeconds);
                                AppendLowAndHoldAWG(FallTime, halfBitTimeLowInMicroSeconds);
                            }
                            else if (WaveForm_AWG[WaveForm_AWG.Length - 1] == 0)
                            {
                                AppendHighAndHoldAWG(RiseTime, halfBitTimeHighInMicroSeconds);
                                AppendLowAndHoldAWG(FallTime, halfBitTimeLowInMicroSeconds);
                            }
                            else if (WaveForm_AWG[WaveForm_AWG.Length - 1] == 1)
                            {
                                AppendIdleAWG(halfBitTimeHighInMicroSeconds);
                                AppendLowAndHoldAWG(FallTime, halfBitTimeLowInMicroSeconds);
                            }
                        }
                        if (c == '1')
                        {
                            if (WaveForm_AWG.Length == 0)
                            {
                                AppendLowAndHoldAWG(FallTime, halfBitTimeLowInMicroSeconds);
                                AppendHighAndHoldAWG(RiseTime, halfBitTimeHighInMicroSeconds);
                            }
                            else if (WaveForm_AWG[WaveForm_AWG.Length - 1] == 1)
                            {
                                AppendLowAndHoldAWG(FallTime, halfBitTimeLowInMicroSeconds);
                                AppendHighAndHoldAWG(RiseTime, halfBitTimeHighInMicroSeconds);
                            }
                            else if (WaveForm_AWG[WaveForm_AWG.Length - 1] == 0)
                            {
                                AppendHoldAndHighAWG(RiseTime, halfBitTimeLowInMicroSeconds);
                                AppendIdleAWG(halfBitTimeHighInMicroSeconds);
                            }
                        }
                    }
                    return true;
                }
                
                /// <summary>
                /// Splits the object into its frame bytes and uses the object's own HighTime and
                /// LowTime for the data bits. The start bit keeps the averaged Dali_OFF timing.
                /// </summary>
                public bool Append(IDaliObject obj)
                {
                    if (obj.NumberBitForwardFrame == 16)
                    {
                        return Append(new byte[] { obj.Address, obj.Opcode }, obj.HighTime, obj.LowTime);
                    }
                    else
                    {
                        return Append(new byte[] { obj.Address, obj.Instance, obj.Opcode }, obj.HighTime, obj.LowTime);
                    }
                }
                
                public bool Append(IDaliObject obj, bool insertStartBit, bool insertStopCondition)
                {
                    if (obj.NumberBitForwardFrame == 16)
                    {
                        return Append(new byte[] { obj.Address, obj.Opcode }, insertStartBit, insertStopCondition);
                    }
                    else
                    {
                        return Append(new byte[] { obj.Address, obj.Instance, obj.Opcode }, insertStartBit, insertStopCondition);
                    }
                }

                public bool Append(IDaliObject obj, uint halfBitTimeHighInMicroSeconds, uint halfBitTimeLowInMicroSeconds)
                {
                    if (obj.NumberBitForwardFrame == 16)
                    {
                        return Append(new byte[] { obj.Address, obj.Opcode }, halfBitTimeHighInMicroSeconds, halfBitTimeLowInMicroSeconds);
                    }
                    else
                    {
                        return Append(new byte[] { obj.Address, obj.Instance, obj.Opcode }, halfBitTimeHighInMicroSeconds, halfBitTimeLowInMicroSeconds);
                    }
                }

                /// <summary>
                /// Passes the object's frame bytes to the edge-aware overload, which picks the
                /// waveform or the tick stream from the rise and fall arrays.
                /// </summary>
                public bool Append(IDaliObject obj, uint[] halfBitTimeHighInMicroSeconds, uint[] halfBitTimeLowInMicroSeconds, byte[] RiseTime, byte[] FallTime)
                {
                    if (obj.NumberBitForwardFrame == 16)
                    {
                        return Append(new byte[] { obj.Address, obj.Opcode }, halfBitTimeHighInMicroSeconds, halfBitTimeLowInMicroSeconds, RiseTime, FallTime);
                    }
                    else
                    {
                        return Append(new byte[] { obj.Address, obj.Instance, obj.Opcode }, halfBitTimeHighInMicroSeconds, halfBitTimeLowInMicroSeconds, RiseTime, FallTime);
                    }
                }

                /// <summary>
                /// A single byte with start bit and stop condition, sent through the tick stream
                /// with Dali_OFF timing.
                /// </summary>
                public bool Append(byte dataByte)
                {
                    return Append(new byte[] { dataByte }, true, true);
                }

                public bool Append(byte dataByte, byte RiseTime, byte FallTime, uint halfBitTimeHighInMicroSeconds, uint halfBitTimeLowInMicroSeconds)
                {
                    IsAWGToBeUsed = false;
                    double[] WaveForm = new double[1];
                    // This overload always uses the waveform path, with start bit and stop
                    // condition included.
                    IsAWGToBeUsed = true;
                    if (IsAWGToBeUsed == true)
                    {
                        // The returned waveform contains the whole frame, start bit and stop
                        // condition included, and is appended behind any samples already built.
                        WaveForm = GetFreeStyleInjectorDataAWG(dataByte, 8, halfBitTimeHighInMicroSeconds, halfBitTimeLowInMicroSeconds, true, true, RiseTime, FallTime);
                    }
                    if (IsAWGToBeUsed == true)
                    {
                        if (WaveForm_AWG.Length == 0)
                        {
                            WaveForm_AWG = new double[WaveForm.Length];
                            WaveForm.CopyTo(WaveForm_AWG, 0);
                        }
                        else
                        {
                            int WaveFormLength = WaveForm_AWG.Length;
                            Array.Resize<double>(ref WaveForm_AWG, WaveForm_AWG.Length + WaveForm.Length);
                            WaveForm.CopyTo(WaveForm_AWG, WaveFormLength);
                        }
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }

                public bool Append(byte dataByte, bool insertStartBit, bool insertStopCondition)
                {
                    return Append(new byte[] { dataByte }, insertStartBit, insertStopCondition);
                }

                /// <summary>
                /// Default tick-stream frame: start bit, every byte at the Dali_OFF half-bit times,
                /// then a 2400 µs idle.
                /// </summary>
                public bool Append(byte[] dataBytes)
                {
                    IDaliObject obj = new Dali_OFF();               
                    return Append(dataBytes, true, true, obj.HighTime, obj.LowTime);
                }

                public bool Append(byte[] dataBytes, bool insertStartBit, bool insertStopCondition)
                {
                    IDaliObject obj = new Dali_OFF();
                    return Append(dataBytes, insertStartBit, insertStopCondition, obj.HighTime, obj.LowTime);
                }

                public bool Append(byte[] dataBytes, int bitToReplace, DaliBuster2Edge[] replacementEdges)
                {
                    return Append(dataBytes, true, true, bitToReplace, replacementEdges);
                }

                public bool Append(byte[] dataBytes, bool insertStartBit, bool insertStopCondition, int bitToReplace, DaliBuster2Edge[] replacementEdges)
                {
                    IDaliObject obj = new Dali_OFF();
                    uint halfBitTimeInMicroSeconds = (uint)(obj.HighTime + obj.LowTime) / 2;
                    // Bit 0 is the start bit. With bitToReplace 0, the edges take its place;
                    // otherwise a low and then a high half of the averaged Dali_OFF half-bit time
                    // is appended.
                    if (insertStartBit)
                    {
                        if (bitToReplace == 0)
                        {
                            Append(replacementEdges);
                        }
                        else
                        {
                            AppendPulse(halfBitTimeInMicroSeconds);
                            AppendIdle(halfBitTimeInMicroSeconds);
                        }
                    }

                    byte[] data = null;
                    var frameData = new List<byte>();
                    // frameData starts from Data after the start bit has been appended to it, so
                    // the start bit stays ahead of the data bits.
                    frameData.AddRange(Data);
                    // A bitToReplace that is negative or beyond Length*8+2 matches no case, and an
                    // ordinary frame is built.
                    for (var index = 0; index < dataBytes.Length; index++)
                    {
                        // Bit numbering is: 0 is the start bit, 1 to 8 are the bits of the first
                        // byte, and so on. Length*8+1 and Length*8+2 are the two halves of the
                        // stop condition. Example: bitToReplace 10 gives index 1 and
                        // replacedBitNumber 2. One bit of that byte is emitted, then the edges,
                        // then the remaining 6 bits of the shifted byte.
                        if (bitToReplace >= index * 8 + 1 && bitToReplace <= index * 8 + 8)
                        {
                            byte replacedBitNumber = (byte)(bitToReplace - index * 8);
                            // With replacedBitNumber 1, no bits are requested and an empty array
                            // comes back, so the edges follow the start bit directly. With 8, the
                            // shifted byte is 0 and no bits follow the edges.
                            data = GetFreeStyleInjectorData(dataBytes[index], (byte)(replacedBitNumber - 1), halfBitTimeInMicroSeconds);
                            if (data == null)
                            {
                                Base.Logger.Instance.Log(Base.Severity.Warning, "Append", "GetFreeStyleInjectorData returned null");
                                return false;
                            }
                            frameData.AddRange(data);
                            data = GetFreeStyleInjectorData(replacementEdges);
                            if (data == null)
                            {
                                Base.Logger.Instance.Log(Base.Severity.Warning, "Append", "GetFreeStyleInjectorData returned null");
                                return false;
                            }
                            frameData.AddRange(data);
                            // Shifting by replacedBitNumber drops the bits already sent plus the
                            // replaced one, so only the 8 - replacedBitNumber trailing bits are
                            // encoded next.
                            byte newByte = (byte)(dataBytes[index] << replacedBitNumber);
                            byte bitsAfterReplaced = (byte)(8 - replacedBitNumber);
                            data = GetFreeStyleInjectorData(newByte, bitsAfterReplaced, halfBitTimeInMicroSeconds);
                            if (data == null)
                            {
                                Base.Logger.Instance.Log(Base.Severity.Warning, "Append", "GetFreeStyleInjectorData returned null");
                                return false;
                            }
                            frameData.AddRange(data);
                        }
                        else
                        {
                            data = GetFreeStyleInjectorData(dataBytes[index], (byte)8, halfBitTimeInMicroSeconds);
                            if (data == null)
                            {
                                Base.Logger.Instance.Log(Base.Severity.Warning, "Append", "GetFreeStyleInjectorData returned null");
                                return false;
                            }
                            frameData.AddRange(data);
                        }
                    }
                    // The limit is 1500 elements, which is 30 packets of 50 bytes that Save can
                    // send.
                    if (frameData.Count() > 1500)
                    {
                        Base.Logger.Instance.Log(Base.Severity.Warning, "Append", "Too much data for FreestyleInjector (" + frameData.Count().ToString() + " elements)");
                        return false;
                    }
                    // When the size check fails, Data keeps its earlier content plus the start bit
                    // appended above.
                    Data = frameData.ToArray();
                    numBytes = (ushort)Data.Length;
                    if (insertStopCondition)
                    {
                        // Replacing the first stop half puts the edges before a 1200 µs idle.
                        // Replacing the second half puts them after it. Otherwise a full 2400 µs
                        // idle is appended.
                        if (bitToReplace == (dataBytes.Length * 8 + 1))
                        {
                            Append(replacementEdges);
                            AppendIdle(1200);
                        }
                        else if (bitToReplace == (dataBytes.Length * 8 + 2))
                        {
                            AppendIdle(1200);
                            Append(replacementEdges);
                        }
                        else
                        {
                            // At a 10 µs tick, the 2400 µs idle becomes 240 ticks, split into a
                            // 127-tick and a 113-tick high element.
                            AppendIdle(2400);
                        }
                    }
                    return true;
                }

                public bool Append(byte[] dataBytes, uint[] halfBitTimeHighPerByteInMicroSeconds, uint[] halfBitTimeLowPerByteInMicroSeconds)
                {
                    return Append(dataBytes, true, true, halfBitTimeHighPerByteInMicroSeconds, halfBitTimeLowPerByteInMicroSeconds);
                }

                public bool Append(byte[] dataBytes, bool StartBit, bool stopBit, byte[] RiseTimeInMicroSeconds, byte[] FallTimeInMicroSeconds)
                {
                    // The waveform generator is used only when some rise or fall time differs from
                    // the Dali_OFF default. With all defaults this overload returns false and
                    // appends nothing.
                    IsAWGToBeUsed = false;
                    IDaliObject obj = new Dali_OFF();
                    foreach (byte i in RiseTimeInMicroSeconds)
                    {
                        if (i != obj.RiseTime)
                        {
                            IsAWGToBeUsed = true;
                            break;
                        }
                    }
                
                    foreach (byte i in FallTimeInMicroSeconds)
                    {
                        if (i != obj.FallTime)
                        {
                            IsAWGToBeUsed = true;
                            break;
                        }
                    }
                    if (IsAWGToBeUsed == true)
                    {
                        // Default half-bit times are filled for two bytes, the number the
                        // seven-argument overload combines.
                        uint[] halfBitTimeHighInMicroSeconds = new uint[2];
                        uint[] halfBitTimeLowInMicroSeconds = new uint[2];
                        for (int j = 0; j < halfBitTimeHighInMicroSeconds.Length; j++)
                            halfBitTimeHighInMicroSeconds[j] = obj.HighTime;
                        for (int j = 0; j < halfBitTimeLowInMicroSeconds.Length; j++)
                            halfBitTimeLowInMicroSeconds[j] = obj.LowTime;
                        return Append(dataBytes, StartBit, stopBit, halfBitTimeHighInMicroSeconds, halfBitTimeLowInMicroSeconds, RiseTimeInMicroSeconds, FallTimeInMicroSeconds);
                    }
                    else
                    {
                        return false;
                    }
                }

                /// <summary>
                /// Behaves like the previous overload, with the start bit and stop condition always
                /// on.
                /// </summary>
                public bool Append(byte[] dataBytes, byte[] RiseTimeInMicroSeconds, byte[] FallTimeInMicroSeconds)
                {
                    IsAWGToBeUsed = false;
                    IDaliObject obj = new Dali_OFF();
                    foreach (byte i in RiseTimeInMicroSeconds)
                    {
                        if (i != obj.RiseTime)
                        {
                            IsAWGToBeUsed = true;
                            break;
                        }
                    }
                    foreach (byte i in FallTimeInMicroSeconds)
                    {
                        if (i != obj.FallTime)
                        {
                            IsAWGToBeUsed = true;
                            break;
                        }
                    }
                    if (IsAWGToBeUsed == true)
                    {
                        uint[] halfBitTimeHighInMicroSeconds = new uint[2];
                        uint[] halfBitTimeLowInMicroSeconds = new uint[2];
                        for (int j = 0; j < halfBitTimeHighInMicroSeconds.Length; j++)
                            halfBitTimeHighInMicroSeconds[j] = obj.HighTime;
                        for (int j = 0; j < halfBitTimeLowInMicroSeconds.Length; j++)
                            halfBitTimeLowInMicroSeconds[j] = obj.LowTime;
                        return Append(dataBytes, true, true, halfBitTimeHighInMicroSeconds, halfBitTimeLowInMicroSeconds, RiseTimeInMicroSeconds, FallTimeInMicroSeconds);
                    }
                    else
                    {
                        return false;
                    }
                }

                public bool Append(byte[] dataBytes, uint[] halfBitTimeHighPerByteInMicroSeconds, uint[] halfBitTimeLowPerByteInMicroSeconds, byte[] RiseTimeInMicroSeconds, byte[] FallTimeInMicroSeconds)
                {
                    // All three edge-checking overloads clear IsAWGToBeUsed first. A call with
                    // default edges therefore also takes Save and Start out of waveform mode,
                    // while WaveForm_AWG keeps its samples.
                    IsAWGToBeUsed = false;
                    IDaliObject obj = new Dali_OFF();
                    foreach (byte i in RiseTimeInMicroSeconds)
                    {
                        if (i != obj.RiseTime)
                        {
                            IsAWGToBeUsed = true;
                            break;
                        }
                    }
                    foreach (byte i in FallTimeInMicroSeconds)
                    {
                        if (i != obj.FallTime)
                        {
                            IsAWGToBeUsed = true;
                            break;
                        }
                    }
                    if (IsAWGToBeUsed == true)
                    {
                        bool res;
                        string appName = "?";
                        DaliBuster2CommStack.Instance(device_id).ReadString(NR_APP, DEF, NO_APP_NAME, out appName);
                        if (appName != "DaliBuster2")
                            return false;

                        Version daliAdapterAppVersion = new Version(DaliBuster2CommStack.Instance(device_id).GetVersion());
                        if (daliAdapterAppVersion.CompareTo(new Version("0.0.0.0")) == 0)
                        {
                            res = false;
                        }
                        else if (daliAdapterAppVersion.CompareTo(new Version("1.0.7")) < 0)
                        {
                            res = true;
                        }
                        else
                        {
                            byte liteFlag;
                            DaliBuster2CommStack.Instance(device_id).ReadByte(NR_APP, DEF, NO_APP_DB2LITE, out liteFlag);
                            res = (liteFlag == 0);
                        }
                        // Custom edges are used only when the adapter passes the same application,
                        // version and lite-flag check as IsZentevikDALITesterConnected. Otherwise the
                        // frame falls back to plain tick-based timing.
                        if (res == true)
                            return Append(dataBytes, true, true, halfBitTimeHighPerByteInMicroSeconds, halfBitTimeLowPerByteInMicroSeconds, RiseTimeInMicroSeconds, FallTimeInMicroSeconds);
                        else
                            return Append(dataBytes, true, true, halfBitTimeHighPerByteInMicroSeconds, halfBitTimeLowPerByteInMicroSeconds);
                    }
                    else
                    {
                        // With default edges the frame goes to the tick stream, using per-byte
                        // half-bit times and default start and stop.
                        return Append(dataBytes, true, true, halfBitTimeHighPerByteInMicroSeconds, halfBitTimeLowPerByteInMicroSeconds);
                    }
                }

                public bool Append(byte[] dataBytes, bool insertStartBit, bool insertStopCondition, uint[] halfBitTimeHighInMicroSeconds, uint[] halfBitTimeLowInMicroSeconds, byte[] RiseTimeInMicroSeconds, byte[] FallTimeInMicroSeconds)
                {
                    IDaliObject obj = new Dali_OFF();
                    // Only two per-byte waveforms are held, and both are concatenated below.
                    // dataBytes must therefore hold exactly two bytes, and the timing arrays must
                    // have at least as many entries.
                    double[][] WaveFormValue = new double[2][];


                    for (int BytesToGet = 0; BytesToGet < dataBytes.Length; ++BytesToGet)
                    {
                        // Outside waveform mode the method returns false and leaves the waveform
                        // untouched.
                        if (IsAWGToBeUsed == true)
                        {
                            if (BytesToGet == 0)
                            {
                                // Only the first byte carries the start bit, and only the later
                                // byte carries the stop condition.
                                WaveFormValue[BytesToGet] = GetFreeStyleInjectorDataAWG(dataBytes[BytesToGet], 8, halfBitTimeHighInMicroSeconds[BytesToGet], halfBitTimeLowInMicroSeconds[BytesToGet], insertStartBit, false, RiseTimeInMicroSeconds[BytesToGet], FallTimeInMicroSeconds[BytesToGet]);
                            }
                            else
                            {

                                WaveFormValue[BytesToGet] = GetFreeStyleInjectorDataAWG(dataBytes[BytesToGet], 8, halfBitTimeHighInMicroSeconds[BytesToGet], halfBitTimeLowInMicroSeconds[BytesToGet], false, insertStopCondition, RiseTimeInMicroSeconds[BytesToGet], FallTimeInMicroSeconds[BytesToGet]);

                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    if (IsAWGToBeUsed == true)
                    {
                        // The two byte waveforms go back to back after any samples already
                        // present.
                        if (WaveForm_AWG.Length == 0)
                        {
                            WaveForm_AWG = new double[WaveFormValue[0].Length + WaveFormValue[1].Length];
                            WaveFormValue[0].CopyTo(WaveForm_AWG, 0);
                            WaveFormValue[1].CopyTo(WaveForm_AWG, WaveFormValue[0].Length);
                        }
                        else
                        {
                            Int32 WaveFormLength = WaveForm_AWG.Length;
                            Array.Resize<double>(ref WaveForm_AWG, WaveForm_AWG.Length + WaveFormValue[0].Length + WaveFormValue[1].Length);
                            WaveFormValue[0].CopyTo(WaveForm_AWG, WaveFormLength);
                            WaveFormValue[1].CopyTo(WaveForm_AWG, WaveFormLength + WaveFormValue[0].Length);
                        }
                        return true;
                    }
                    else
                        return false;
                }

                public bool Append(byte[] dataBytes, bool insertStartBit, bool insertStopCondition, uint[] halfBitTimeHighPerByteInMicroSeconds, uint[] halfBitTimeLowPerByteInMicroSeconds)
                {
                    IDaliObject obj = new Dali_OFF();
                    uint halfBitTimeInMicroSeconds = (uint)(obj.HighTime + obj.LowTime) / 2;
                    // The start bit is added only outside waveform mode.
                    if (insertStartBit && IsAWGToBeUsed == false)
                    {
                        AppendPulse(halfBitTimeInMicroSeconds);
                        AppendIdle(halfBitTimeInMicroSeconds);
                    }
                    byte[] data = null;
                    var frameData = new List<byte>();
                    frameData.AddRange(Data);
                    for (int BytesToGet = 0; BytesToGet < dataBytes.Length; ++BytesToGet)
                    {
                        // Byte i uses entry i of each time array, so both arrays must be at least
                        // as long as dataBytes.
                        data = GetFreeStyleInjectorData(dataBytes[BytesToGet], 8, halfBitTimeHighPerByteInMicroSeconds[BytesToGet], halfBitTimeLowPerByteInMicroSeconds[BytesToGet]);
                        if (data == null)
                        {
                            Base.Logger.Instance.Log(Base.Severity.Warning, "Append", "GetFreeStyleInjectorData returned null");
                            return false;
                        }
                        frameData.AddRange(data);
                    }
                    if (frameData.Count() > 1500)
                    {
                        Base.Logger.Instance.Log(Base.Severity.Warning, "Append", "Too much data for FreestyleInjector (" + frameData.Count().ToString() + " elements)");
                        return false;
                    }
                    Data = frameData.ToArray();
                    numBytes = (ushort)Data.Length;
                    if (insertStopCondition)
                    {
                        // The stop condition is one 2400 µs idle, added after Data and numBytes
                        // are updated.
                        AppendIdle(2400);
                    }
                    return true;
                }

                public bool Append(byte[] dataBytes, uint halfBitTimeHighInMicroSeconds, uint halfBitTimeLowInMicroSeconds)
                {
                    return Append(dataBytes, true, true, halfBitTimeHighInMicroSeconds, halfBitTimeLowInMicroSeconds);
                }

                public bool Append(byte[] dataBytes, bool insertStartBit, bool insertStopCondition, uint halfBitTimeHighInMicroSeconds, uint halfBitTimeLowInMicroSeconds)
                {
                    IDaliObject obj = new Dali_OFF();
                    uint halfBitTimeInMicroSeconds = (uint)(obj.HighTime + obj.LowTime) / 2;
                    if (insertStartBit)
                    {
                        AppendPulse(halfBitTimeInMicroSeconds);
                        AppendIdle(halfBitTimeInMicroSeconds);
                    }
                    byte[] tmpData = this.Data;
                    // All bytes are encoded in one pass with a single pair of half-bit times,
                    // unlike the per-byte overload above.
                    byte[] data = GetFreeStyleInjectorData(dataBytes, halfBitTimeHighInMicroSeconds, halfBitTimeLowInMicroSeconds);
                    if (data == null)
                    {
                        Base.Logger.Instance.Log(Base.Severity.Warning, "Append", "GetFreeStyleInjectorData returned null");
                        return false;
                    }
                    // This array is allocated only to measure the combined length against the 1500
                    // limit. The real content comes from the Concat below.
                    IEnumerable<byte> combined = new byte[tmpData.Length + data.Length];
                    if (combined.Count() > 1500)
                    {
                        Base.Logger.Instance.Log(Base.Severity.Warning, "Append", "Too much data for FreestyleInjector (" + combined.Count().ToString() + " elements)");
                        return false;
                    }
                    combined = tmpData.Concat(data);
                    Data = combined.ToArray();

                    numBytes = (ushort)Data.Length;
                    if (insertStopCondition)
                    {
                        AppendIdle(2400);
                    }
                    return true;
                }

                /// <summary>
                /// Adds encoded edges with no start bit or stop condition. An empty array makes the
                /// encoder return null, so this returns false. A single edge only sets the starting
                /// level and adds no bytes.
                /// </summary>
                public bool Append(DaliBuster2Edge[] edges)
                {
                    byte[] tmpData = this.Data;
                    byte[] data = GetFreeStyleInjectorData(edges);
                    if (data == null)
                    {
                        Base.Logger.Instance.Log(Base.Severity.Warning, "Append", "GetFreeStyleInjectorData returned null");
                        return false;
                    }
                    IEnumerable<byte> combined = new byte[tmpData.Length + data.Length];
                    if (combined.Count() > 1500)
                    {
                        Base.Logger.Instance.Log(Base.Severity.Warning, "Append", "Too much data for FreestyleInjector (" + combined.Count().ToString() + " elements)");
                        return false;
                    }
                    combined = tmpData.Concat(data);
                    Data = combined.ToArray();

                    numBytes = (ushort)Data.Length;

                    return true;
                }

                /// <summary>
                /// Example at a 10 µs tick: 1200 µs gives 120 ticks and one element. 3 µs rounds to
                /// 0 ticks and appends nothing, yet returns true. On the 1500-byte check failing,
                /// Data is left as it was.
                /// </summary>
                public bool AppendIdle(ulong idleTimeInMicroSeconds)
                {
                    byte[] tmpData = this.Data;
                    byte[] data = GetFreeStyleInjectorIdle(idleTimeInMicroSeconds);
                    if (data == null)
                    {
                        Base.Logger.Instance.Log(Base.Severity.Warning, "AppendIdle", "GetFreeStyleInjectorIdle returned null");
                        return false;
                    }
                    IEnumerable<byte> combined = new byte[tmpData.Length + data.Length];
                    if (combined.Count() > 1500)
                    {
                        Base.Logger.Instance.Log(Base.Severity.Warning, "AppendIdle", "Too much data for FreestyleInjector (" + combined.Count().ToString() + " elements)");
                        return false;
                    }
                    combined = tmpData.Concat(data);
                    Data = combined.ToArray();
                    numBytes = (ushort)Data.Length;
                    return true;
                }

                /// <summary>
                /// Example at a 10 µs tick: 1200 µs gives one element of 120 ticks with bit 7
                /// clear. Like AppendIdle, this leaves Data unchanged when the limit would be
                /// passed.
                /// </summary>
                public bool AppendPulse(ulong pulseTimeInMicroSeconds)
                {
                    byte[] tmpData = this.Data;
                    byte[] data = GetFreeStyleInjectorPulse(pulseTimeInMicroSeconds);
                    if (data == null)
                    {
                        Base.Logger.Instance.Log(Base.Severity.Warning, "AppendPulse", "GetFreeStyleInjectorPulse returned null");
                        return false;
                    }
                    IEnumerable<byte> combined = new byte[tmpData.Length + data.Length];
                    if (combined.Count() > 1500)
                    {
                        Base.Logger.Instance.Log(Base.Severity.Warning, "AppendPulse", "Too much data for FreestyleInjector (" + combined.Count().ToString() + " elements)");
                        return false;
                    }

                    combined = tmpData.Concat(data);
                    Data = combined.ToArray();
                    numBytes = (ushort)Data.Length;
                    return true;
                }

                private byte[] GetFreeStyleInjectorData(DaliBuster2Edge[] edges)
                {
                    if (edges.Count() == 0)
                        return null;

                    List<DataElement> elements = new List<DataElement>();
                    DataElement element = new DataElement();
                    bool level = true;
                    ulong prev = 0;
                    foreach (DaliBuster2Edge edge in edges)
                    {
                        // The first edge only sets the start time and level. Each later edge
                        // closes the segment that began at the previous edge, at the level set
                        // before that edge.
                        if (edge != edges[0])
                        {
                            // Timestamps are divided by ClockTickInterval directly, so they must
                            // use the same unit as the tick length. The division truncates rather
                            // than rounds, and a gap shorter than one tick still adds a 0-tick
                            // element.
                            ulong deltaTimestamp = edge.Timestamp - prev;

                            const byte max = 127;
                            element.voltageHigh = level;
                            // Durations are converted to clock ticks and split into chunks of at
                            // most 127 ticks, because bit 7 of each byte carries the level.
                            // Example: 300 ticks become 127, 127 and 46.
                            ulong remainingTicks = deltaTimestamp / ClockTickInterval;
                            while (remainingTicks > max)
                            {
                                element.durationInTicks = max;
                                elements.Add(element);
                                remainingTicks -= max;
                            }
                            element.durationInTicks = (byte)remainingTicks;
                            elements.Add(element);
                        }
                        prev = edge.Timestamp;
                        // An Edge value of 1 makes the following segment high, and any other value
                        // makes it low.
                        level = edge.Edge == 1;
                    }
                    if (elements.Count() > 1500)
                    {
                        Base.Logger.Instance.Log(Base.Severity.Warning, "GetFreeStyleInjectorData", "Too much data for FreestyleInjector (" + elements.Count().ToString() + " elements)");
                        return null;
                    }
                    byte[] data = new byte[elements.Count()];
                    for (int i = 0; i < elements.Count(); ++i)
                    {
                        data[i] = elements[i].durationInTicks;
                        if (elements[i].voltageHigh)
                        {
                            // A high level is encoded by setting bit 7, so 46 ticks high are sent
                            // as 0xAE.
                            data[i] = (byte)(data[i] + 0x80);
                        }
                    }

                    return data;
                }
               
                private double[] GetFreeStyleInjectorDataAWG(byte dataByte, byte nrBits, uint halfBitTimeHighInMicroSeconds, uint halfBitTimeLowInMicroSeconds, bool insertStartBit, bool insertStopCondition, byte RiseTimeInMicroSeconds, byte FallTimeInMicroSeconds)
                    {
                    byte RiseTime = RiseTimeInMicroSeconds;
                    byte FallTime = FallTimeInMicroSeconds;

                    // These casts keep only the low 16 bits, so half-bit times above 65535 µs
                    // wrap.
                    UInt16 halfBitTimeHighInMicroSecondsShort = (ushort)halfBitTimeHighInMicroSeconds;
                    UInt16 halfBitTimeLowInMicroSecondsShort = (ushort)halfBitTimeLowInMicroSeconds;

                    // The byte is passed through Utilities.Utils.SwapBits before
                    // DaliBuster2Utils.BiPhase encodes it.
                    dataByte = Utilities.Utils.SwapBits(dataByte);

                    byte[] opcodeValue = new byte[1] { dataByte };
                    byte[] ArrayToTransmit = DaliBuster2Utils.BiPhase(opcodeValue);

                    // Rise and fall times are stretched by 10% with byte truncation. Example: 20
                    // µs becomes 22 µs, and 5 µs stays 5 µs.
                    RiseTime += (byte)(0.1 * RiseTime);
                    // RiseTime and FallTime stay byte-sized, so inputs above 232 µs wrap after
                    // stretching. For example, 233 + 23 = 256 becomes 0.
                    FallTime += (byte)(0.1 * FallTime);


                    double riseSeconds = RiseTime * 1E-06;
                    double fallSeconds = FallTime * 1E-06;
                    double halfBitHighSeconds = halfBitTimeHighInMicroSecondsShort * 1E-06;
                    double halfBitLowSeconds = halfBitTimeLowInMicroSecondsShort * 1E-06;

                    // One sample per microsecond, so the sample counts equal the half-bit times in
                    // microseconds.
                    int SamplesHighBit = (int)(halfBitHighSeconds / 1E-06);
                    int SamplesLowBit = (int)(halfBitLowSeconds / 1E-06);
                    int SamplesSingleBit = SamplesHighBit + SamplesLowBit;
                    int bitCount = 0;
                    // bitCount counts the bits to generate: the 8 data bits, plus 1 for a start
                    // bit and 2 for the stop condition when those are requested.
                    if (insertStopCondition == false && insertStartBit == true)
                        bitCount = 1 + (8 * opcodeValue.Length);
                    else if (insertStopCondition == true && insertStartBit == false)
                        bitCount = (8 * opcodeValue.Length) + 2;
                    else if (insertStopCondition == false && insertStartBit == false)
                        bitCount = (8 * opcodeValue.Length) + 1;
                    else if (insertStopCondition == true)
                        if (insertStartBit == true)
                            bitCount = 1 + (8 * opcodeValue.Length) + 2;

                    // Dividing bitCount by 8 and multiplying by 8 gives bitCount back before
                    // Ceiling, so the total is bitCount whole bits. With a start bit, a stop
                    // condition and 416 µs halves this is 11 * 832 = 9152 samples. With neither
                    // start bit nor stop condition, bitCount is 9, the same as with a start bit
                    // alone.
                    int TotalNoOfSamples = (int)(Math.Ceiling(((double)bitCount / 8) * 8) * SamplesSingleBit);
                    double highSamplePeriod = halfBitHighSeconds / SamplesHighBit;
                    double lowSamplePeriod = halfBitLowSeconds / SamplesLowBit;
                    // Each sample period comes out at 1 µs, so each edge sample count is the
                    // stretched time plus one, rounded: a 20 µs rise becomes 22 µs and 23 samples.
                    // The high-to-low count is taken from the rise time and the low-to-high count
                    // from the fall time.
                    int SamplesForHighFall = (int)(Math.Round((riseSeconds / lowSamplePeriod) + 1));
                    int SamplesForLowRise = (int)(Math.Round((fallSeconds / highSamplePeriod) + 1));

                    // The shaping itself, including where the start bit goes, is done by
                    // DaliBuster2Utils.SetupWaveFormStartBitOptional. insertStopCondition only
                    // changes the sample total computed above.
                    return DaliBuster2Utils.SetupWaveFormStartBitOptional(ArrayToTransmit, TotalNoOfSamples, SamplesHighBit, SamplesLowBit, SamplesForHighFall, SamplesForLowRise, insertStartBit);
                }

                private byte[] GetFreeStyleInjectorData(byte dataByte, byte nrBits, uint halfBitTimeHighInMicroSeconds, uint halfBitTimeLowInMicroSeconds)
                {
                    // Microseconds are rounded to the nearest tick. Example: with a 10 µs tick,
                    // 416 µs gives (416 + 5) / 10 = 42 ticks.
                    uint halfBitTimeHighInTics = (uint)((halfBitTimeHighInMicroSeconds + 0.5 * ClockTickInterval) / ClockTickInterval);
                    uint halfBitTimeLowInTics = (uint)((halfBitTimeLowInMicroSeconds + 0.5 * ClockTickInterval) / ClockTickInterval);

                    List<DataElement> elements = new List<DataElement>();
                    DataElement element = new DataElement();
                    byte[] opcode = DaliBuster2Utils.CreateBiPhaseData(dataByte);
                    // nrBits data bits are read as 2 * nrBits half-bit positions from the
                    // CreateBiPhaseData output. nrBits 0 yields an empty, non-null array.
                    bool[] bits = new bool[2 * nrBits];

                    for (int i = 0; i < 2 * nrBits; i++)
                        bits[i] = DaliBuster2Utils.getBit(opcode, i);

                    // Each half-bit becomes its own element, even when its level matches the one
                    // before. For example, 8 bits at 42 ticks per half give 16 elements.
                    foreach (var bit in bits)
                    {
                        const byte max = 127;
                        if (bit == true)
                        {
                            element.voltageHigh = true;
                            uint remainingTicks = halfBitTimeHighInTics;
                            while (remainingTicks > max)
                            {
                                element.durationInTicks = max;
                                elements.Add(element);
                                remainingTicks -= max;
                            }
                            element.durationInTicks = (byte)remainingTicks;
                            elements.Add(element);
                        }
                        else
                        {
                            element.voltageHigh = false;
                            uint remainingTicks = halfBitTimeLowInTics;
                            while (remainingTicks > max)
                            {
                                element.durationInTicks = max;
                                elements.Add(element);
                                remainingTicks -= max;
                            }
                            element.durationInTicks = (byte)remainingTicks;
                            elements.Add(element);
                        }
                    }
                    if (elements.Count() > 1500)
                    {
                        Base.Logger.Instance.Log(Base.Severity.Warning, "GetFreeStyleInjectorData", "Too much data for FreestyleInjector (" + elements.Count().ToString() + " elements)");
                        return null;
                    }
                    byte[] data = new byte[elements.Count()];
                    for (int i = 0; i < elements.Count(); ++i)
                    {
                        data[i] = elements[i].durationInTicks;
                        if (elements[i].voltageHigh)
                        {
                            data[i] = (byte)(data[i] + 0x80);
                        }
                    }

                    return data;
                }

                /// <summary>
                /// Uses one time for both levels. The bit-replacing Append passes the averaged
                /// Dali_OFF half-bit time here.
                /// </summary>
                private byte[] GetFreeStyleInjectorData(byte dataByte, byte nrBits, uint halfBitTimeInMicroSeconds)
                {
                    return GetFreeStyleInjectorData(dataByte, nrBits, halfBitTimeInMicroSeconds, halfBitTimeInMicroSeconds);
                }

                /// <summary>
                /// Encodes a whole array in one pass. The number of positions read is the count
                /// CreateBiPhaseArray reports, which is held in a byte.
                /// </summary>
                private byte[] GetFreeStyleInjectorData(byte[] dataBytes, uint halfBitTimeHighInMicroSeconds, uint halfBitTimeLowInMicroSeconds)
                {
                    uint halfBitTimeHighInTics = (uint)((halfBitTimeHighInMicroSeconds + 0.5 * ClockTickInterval) / ClockTickInterval);
                    uint halfBitTimeLowInTics = (uint)((halfBitTimeLowInMicroSeconds + 0.5 * ClockTickInterval) / ClockTickInterval);

                    List<DataElement> elements = new List<DataElement>();
                    DataElement element = new DataElement();
                    byte nrBits = 0;
                    byte[] opcode = DaliBuster2Utils.CreateBiPhaseArray(dataBytes, out nrBits);
                    bool[] bits = new bool[nrBits];

                    for (int i = 0; i < nrBits; i++)
                        bits[i] = DaliBuster2Utils.getBit(opcode, i);

                    foreach (var bit in bits)
                    {
                        const byte max = 127;
                        if (bit == true)
                        {
                            element.voltageHigh = true;
                            uint remainingTicks = halfBitTimeHighInTics;
                            while (remainingTicks > max)
                            {
                                element.durationInTicks = max;
                                elements.Add(element);
                                remainingTicks -= max;
                            }
                            element.durationInTicks = (byte)remainingTicks;
                            elements.Add(element);
                        }
                        else
                        {
                            element.voltageHigh = false;
                            uint remainingTicks = halfBitTimeLowInTics;
                            while (remainingTicks > max)
                            {
                                element.durationInTicks = max;
                                elements.Add(element);
                                remainingTicks -= max;
                            }
                            element.durationInTicks = (byte)remainingTicks;
                            elements.Add(element);
                        }
                    }
                    if (elements.Count() > 1500)
                    {
                        Base.Logger.Instance.Log(Base.Severity.Warning, "GetFreeStyleInjectorData", "Too much data for FreestyleInjector (" + elements.Count().ToString() + " elements)");
                        return null;
                    }
                    byte[] data = new byte[elements.Count()];
                    for (int i = 0; i < elements.Count(); ++i)
                    {
                        data[i] = elements[i].durationInTicks;
                        if (elements[i].voltageHigh)
                        {
                            data[i] = (byte)(data[i] + 0x80);
                        }
                    }

                    return data;
                }
              
                private byte[] GetFreeStyleInjectorIdle(ulong idleTimeInMicroSeconds)
                {
                    List<DataElement> elements = new List<DataElement>();
                    DataElement element = new DataElement();
                    const byte max = 127;
                    element.voltageHigh = true;
                    // Example at a 10 µs tick: 2400 µs gives 240 ticks, sent as 0xFF (127 high)
                    // and then 0xF1 (113 high).
                    ulong remainingTicks = (ulong)((idleTimeInMicroSeconds + 0.5 * ClockTickInterval) / ClockTickInterval);
                    while (remainingTicks > max)
                    {
                        element.durationInTicks = max;
                        elements.Add(element);
                        remainingTicks -= max;
                    }
                    // A duration that rounds to zero ticks adds no element, so a very short idle
                    // yields an empty array rather than a zero-length entry.
                    if (remainingTicks > 0)
                    {
                        element.durationInTicks = (byte)remainingTicks;
                        elements.Add(element);
                    }

                    if (elements.Count() > 1500)
                    {
                        Base.Logger.Instance.Log(Base.Severity.Warning, "GetFreeStyleInjectorData", "Too much data for FreestyleInjector (" + elements.Count().ToString() + " elements)");
                        return null;
                    }

                    byte[] data = new byte[elements.Count()];
                    for (int i = 0; i < elements.Count(); ++i)
                    {
                        data[i] = elements[i].durationInTicks;
                        if (elements[i].voltageHigh)
                        {
                            data[i] = (byte)(data[i] + 0x80);
                        }
                    }

                    return data;
                }

                /// <summary>
                /// The low counterpart of GetFreeStyleInjectorIdle, with bit 7 left clear. For
                /// example, 300 ticks low become 0x7F, 0x7F and 0x2E.
                /// </summary>
                private byte[] GetFreeStyleInjectorPulse(ulong pulseTimeInMicroSeconds)
                {
                    List<DataElement> elements = new List<DataElement>();
                    DataElement element = new DataElement();
                    const byte max = 127;
                    element.voltageHigh = false;
                    ulong remainingTicks = (ulong)((pulseTimeInMicroSeconds + 0.5 * ClockTickInterval) / ClockTickInterval);
                    while (remainingTicks > max)
                    {
                        element.durationInTicks = max;
                        elements.Add(element);
                        remainingTicks -= max;
                    }
                    if (remainingTicks > 0)
                    {
                        element.durationInTicks = (byte)remainingTicks;
                        elements.Add(element);
                    }

                    if (elements.Count() > 1500)
                    {
                        Base.Logger.Instance.Log(Base.Severity.Warning, "GetFreeStyleInjectorPulse", "Too much data for FreestyleInjector (" + elements.Count().ToString() + " elements)");
                        return null;
                    }

                    byte[] data = new byte[elements.Count()];
                    for (int i = 0; i < elements.Count(); ++i)
                    {
                        data[i] = elements[i].durationInTicks;
                        if (elements[i].voltageHigh)
                        {
                            data[i] = (byte)(data[i] + 0x80);
                        }
                    }

                    return data;
                }
            }

            int device_id;
            DaliBuster2Injectors.InjectorImpl[] injectors;
            DaliBuster2Injectors.FreestyleInjectorImpl freestyle;

            /// <summary>
            /// The freestyle injector is always created, even when the device reports no standard
            /// injectors.
            /// </summary>
            internal DaliBuster2Injectors(int device_id, int number_of_injectors)
            {
                List<DaliBuster2Injectors.InjectorImpl> injectors = new List<DaliBuster2Injectors.InjectorImpl>();
                for (int i = 0; i < number_of_injectors; ++i)
                    injectors.Add(new DaliBuster2Injectors.InjectorImpl(i, device_id));
                this.injectors = injectors.ToArray();
                this.device_id = device_id;
                freestyle = new DaliBuster2Injectors.FreestyleInjectorImpl(device_id);
            }

            public IInjector this[int Id]
            {
                get
                {
                    // Ids at or beyond the count give null. A negative Id throws.
                    if (Id >= injectors.Length)
                        return null;
                    return injectors[Id];
                }
            }

            public IFreestyleInjector FreestyleInjector
            {
                get
                {
                    return freestyle;
                }
            }

            public int Length
            {
                get
                {
                    return injectors.Length;
                }
            }

            /// <summary>
            /// Saves every standard injector, then the freestyle one. A failure is not reported.
            /// </summary>
            public void Save()
            {
                foreach (var it in injectors)
                    it.Save();
                freestyle.Save();
            }

            /// <summary>
            /// Recalls every standard injector, then the freestyle one. In waveform mode the
            /// freestyle Recall waits on the DAC status instead of reading data, so this call can
            /// take over a minute.
            /// </summary>
            public void Recall()
            {
                foreach (var it in injectors)
                    it.Recall();
                freestyle.Recall();
            }
        }
        
        /// <summary>
        /// Voltage, Current and Enable read from or write to the device on every access. The two
        /// AWG values are cached locally and only ever written, never read back.
        /// </summary>
        internal class DaliBuster2PowerSupply : IDaliPowerSupply
        {
            int device;
            public DaliBuster2PowerSupply(int device)
            {
                this.device = device;
            }

            public UInt16 Voltage
            {
                get
                {
                    UInt16 value = 0;
                    DaliBuster2CommStack.Instance(device).ReadUInt16(NR_POWER_SUPPLY, DEF, RI_DROP_VOLTAGE, out value);
                    return value;
                }
                set
                {
                    DaliBuster2CommStack.Instance(device).WriteUInt16(NR_POWER_SUPPLY, DEF, RI_DROP_VOLTAGE, value);
                }
            }

            public UInt16 Current
            {
                get
                {
                    UInt16 value = 0;
                    DaliBuster2CommStack.Instance(device).ReadUInt16(NR_POWER_SUPPLY, DEF, RI_DROP_CURRENT, out value);
                    return value;
                }
                set
                {
                    DaliBuster2CommStack.Instance(device).WriteUInt16(NR_POWER_SUPPLY, DEF, RI_DROP_CURRENT, value);
                }
            }

            public bool Enable
            {
                get
                {
                    UInt16 value = 0;
                    DaliBuster2CommStack.Instance(device).ReadUInt16(NR_POWER_SUPPLY, DEF, RI_DROP_ENABLE, out value);
                    return value != 0;
                }
                set
                {
                    // Any non-zero value read back counts as enabled.
                    UInt16 v = (value ? (ushort)1 : (ushort)0);
                    DaliBuster2CommStack.Instance(device).WriteUInt16(NR_POWER_SUPPLY, DEF, RI_DROP_ENABLE, v);
                }
            }

            public ushort ClampVoltageAWG
            {
                get
                {
                    // Returns the cached value only. The device is not read back.
                    return clampAWG;
                }
                set
                {
                    clampAWG = value;
                    // The flag is written before the clamp value itself.
                    DaliBuster2CommStack.Instance(device).WriteByte(NR_TRIGGER_PIN, DEF, ObjectDictionary.OID_SLAVE_DAC_ENABLE, 1);
                    DaliBuster2CommStack.Instance(device).WriteUInt16(NR_REMOTE_SERVICE, DEF, ObjectDictionary.OID_REMOTE_DAC_DIAGNOSTIC, value);
                }
            }

            private ushort clampAWG;

            /// <summary>
            /// The AWG output level object the clamp also writes, here without switching the clamp
            /// on. Returns the cached value only.
            /// </summary>
            public ushort VoltageAWG
            {
                get
                {
                    return voltageAWG;
                }
                set
                {
                    voltageAWG = value;
                    DaliBuster2CommStack.Instance(device).WriteUInt16(NR_REMOTE_SERVICE, DEF, ObjectDictionary.OID_REMOTE_DAC_DIAGNOSTIC, value);
                }
            }

            private ushort voltageAWG;
        }
     
        /// <summary>
        /// Relay numbers are used directly as object indices 0 to 29 of the relay group.
        /// RelayNumber names some of them.
        /// </summary>
        internal class DaliBuster2Relay : DraviRix.Measurements.IRelay
        {
            int device;
            public DaliBuster2Relay(int device)
            {
                this.device = device;
            }

            /// <summary>
            /// Start and Stop act on the device's shared comm stack, the same one DaliBuster2.Start
            /// and Stop use. They do not run Init.
            /// </summary>
            public bool Start()
            {
                return DaliBuster2CommStack.Instance(device).Start();
            }

            public bool Stop()
            {
                return DaliBuster2CommStack.Instance(device).Stop();
            }

            /// <summary>
            /// Opens the relay
            /// </summary>
            /// <param name="number">ID concerning to the relay. Can only between 0-29</param>
            
            public bool Open(int number, string message)
            {
                // Valid relay numbers are 0 to 29. Open writes 0 and Close writes 1.
                if ((number < 0) || (number > 29))
                    return false;

                return DaliBuster2CommStack.Instance(device).WriteByte(NR_RELAYS_SET, DEF, (byte)number, 0);
            }
            
            /// <summary>
            /// IsOpen
            /// </summary>
            /// <param name="number">ID concerning to the relay. Can only between 0-29</param>

            public bool IsOpen(int number)
            {
                byte state = 0;
                if ((number < 0) || (number > 29))
                    return false;

                bool res = DaliBuster2CommStack.Instance(device).ReadByte(NR_RELAYS_SET, DEF, (byte)number, out state);
                // A failed read reports not open, so IsClosed also returns true when the device
                // cannot be read.
                return res && (state == 0);

            }
            
            /// <summary>
            ///  Closes the relay
            /// </summary>
            /// <param name="number">ID concerning to the relay. Can only between 0-29</param>

            public bool Close(int number, string message)
            {
                if ((number < 0) || (number > 29))
                    return false;

                return DaliBuster2CommStack.Instance(device).WriteByte(NR_RELAYS_SET, DEF, (byte)number, 1);
            }

            public bool IsClosed(int number)
            {
                return !IsOpen(number);
            }
        }
       
        /// <summary>
        /// Names for relay indices accepted by Open and Close. Indices 8 to 16 have no name here
        /// but still pass the 0 to 29 range check.
        /// </summary>
        public enum RelayNumber
        {
            DaliMainsTest_Relay = 0,
            Dali_Ref_Relay = 1,
            Arb_Wave_Relay = 2,
            Dali_Measure_Relay = 3,
            Adj_Dali_Relay = 4,
            Polarity_Relay = 5,
            DUT_Relay = 6,
            Lamp_Disconnect_Relay = 7,
            GPB1_2ndIOExpander = 17,
            GPB2_2ndIOExpander = 18,
            GPB3_2ndIOExpander = 19,
            GPBA0_2ndIOExpander = 20,
            GPBA1_2ndIOExpander = 21,
            GPBA2_2ndIOExpander = 22,
            GPBA3_2ndIOExpander = 23,
            GPBA4_2ndIOExpander = 24,
            GPBA5_2ndIOExpander = 25,
            GPBA6_2ndIOExpander = 26,
            GPBA7_2ndIOExpander = 27,
            LowCurrent_Relay = 28,
            LowCurrentMeasure_Relay = 29,
        };

        public sealed class DaliBuster2Service : IService
        {
            int device_id;
            internal DaliBuster2Service(int device_id)
            {
                this.device_id = device_id;
            }

            /// <summary>
            /// info receives each progress message, which is also logged. delay, when given,
            /// replaces the one-second sleep between drive scans.
            /// </summary>
            public bool DownloadFirmware(string filename, OnDownloadInfo info, OnDownload1SecDelay delay)
            {
                string str = "Forcing DaliBuster2 to bootmode";
                if (info != null)
                    info(str);
                Base.Logger.Instance.Log(Base.Severity.Information, "DaliBuster2", str);
                // The device is switched to boot mode first. Its USB drive, labelled DALIBUSTER2,
                // is then searched once per second.
                DaliBuster2CommStack.Instance(device_id).WriteUInt32(NR_BOOT, DEF, 0, 1);

                const int Timeout = 30; // Timeout is in seconds
                int cnt = 0;
                bool done = false;
                while (!done)
                {
                    // Every drive is visited on each pass, including after a match. A second drive
                    // with the same label would also be cleared and written to.
                    foreach (DriveInfo drive in DriveInfo.GetDrives())
                    {
                        // Drives that are not ready throw when queried. The exception is logged
                        // and the scan continues with the next drive.
                        try
                        {
                            if (drive.VolumeLabel == "DALIBUSTER2")
                            {
                                str = "Found DaliBuster2 on " + drive.ToString(); ;
                                if (info != null)
                                    info(str);
                                Base.Logger.Instance.Log(Base.Severity.Information, "DaliBuster2", str);

                                str = "Deleting old firmware";
                                if (info != null)
                                    info(str);
                                Base.Logger.Instance.Log(Base.Severity.Information, "DaliBuster2", str);
                                try
                                {
                                    // The old image is removed before copying, because File.Copy
                                    // without overwrite fails when the destination exists.
                                    File.Delete(Path.Combine(drive.RootDirectory.FullName, "firmware.bin"));
                                }
                                catch
                                {
                                    str = "Could not delete old firmware. Aborting...'";
                                    if (info != null)
                                        info(str);
                                    Base.Logger.Instance.Log(Base.Severity.Information, "DaliBuster2", str);
                                    return false;
                                }

                                // The copy keeps the source file's own name, while only
                                // firmware.bin is deleted beforehand. File.Delete does not throw
                                // when that file is absent.
                                string dest = Path.Combine(drive.RootDirectory.FullName, Path.GetFileName(filename));
                                str = "Copying file \"" + filename + "\" to " + dest;
                                if (info != null)
                                    info(str);
                                Base.Logger.Instance.Log(Base.Severity.Information, "DaliBuster2", str);
                                try
                                {
                                    File.Copy(filename, dest);
                                }
                                catch
                                {
                                    str = "Could not copy new firmware. Aborting...'";
                                    if (info != null)
                                        info(str);
                                    Base.Logger.Instance.Log(Base.Severity.Information, "DaliBuster2", str);
                                    return false;
                                }

                                str = "Restarting Dalibuster2";
                                if (info != null)
                                    info(str);
                                Base.Logger.Instance.Log(Base.Severity.Information, "DaliBuster2", str);
                                // The drive letter is passed to the eject call as its character
                                // code.
                                char letter = drive.RootDirectory.FullName.Substring(0, 1).ToCharArray()[0];
                                DaliBuster2CommStack.Instance(device_id).EjectDrive(letter);
                                // Setting done ends the outer loop only after the current scan,
                                // one more wait and the timeout check have run.
                                done = true;
                            }
                        }
                        catch (Exception ex)
                        {
                            Base.Logger.Instance.Log(Base.Severity.Warning, "DownloadFirmware()", ex.ToString());
                        }
                    }
                    if (delay == null)
                        System.Threading.Thread.Sleep(1000); // Sleep 1 sec
                    else
                        delay();
                    // The post-increment check allows 32 waits before giving up, about 32 s with
                    // the default delay.
                    if (cnt++ > Timeout)
                    {
                        str = "Timeout occurred. Aborting...'";
                        if (info != null)
                            info(str);
                        Base.Logger.Instance.Log(Base.Severity.Information, "DaliBuster2", str);
                        return false;
                    }
                }
                str = "Firmware download successfull. Please disconnect and reconnect DaliBuster2.'";
                if (info != null)
                    info(str);
                Base.Logger.Instance.Log(Base.Severity.Information, "DaliBuster2", str);
                return true;
            }

            public string AppName
            {
                get
                {
                    string retval = "?";
                    DaliBuster2CommStack.Instance(device_id).ReadString(NR_APP, DEF, NO_APP_NAME, out retval);
                    return retval;
                }
            }

            /// <summary>
            /// Comes from the comm stack's GetVersion rather than from an object read. The
            /// freestyle adapter check parses this same string with System.Version.
            /// </summary>
            public string AppVersion
            {
                get
                {
                    return DaliBuster2CommStack.Instance(device_id).GetVersion();
                }
            }

            public string AppBuildDate
            {
                get
                {
                    string retval = "?";
                    DaliBuster2CommStack.Instance(device_id).ReadString(NR_APP, DEF, NO_APP_BUILDDATE, out retval);
                    return retval;
                }
            }

            public bool AppLocallyModified
            {
                get
                {
                    byte retval = 0;
                    DaliBuster2CommStack.Instance(device_id).ReadByte(NR_APP, DEF, NO_APP_LOCALLYMODIFIED, out retval);
                    return retval != 0;
                }
            }

            public bool AppDebug
            {
                get
                {
                    byte retval = 0;
                    DaliBuster2CommStack.Instance(device_id).ReadByte(NR_APP, DEF, NO_APP_DEBUG, out retval);
                    return retval != 0;
                }
            }

            public int AppHardwareRevision
            {
                get
                {
                    byte retval = 0;
                    DaliBuster2CommStack.Instance(device_id).ReadByte(NR_APP, DEF, NO_APP_HWREV, out retval);
                    return retval;
                }
            }

            /// <summary>
            /// Builds the text from seven separate device reads, one for each property, in the
            /// order shown.
            /// </summary>
            public string AppInfo
            {
                get
                {
                    return
                        "Application:   \t" + AppName + "\r\n" +
                        "DB2 Lite:      \t" + AppDb2Lite + "\r\n" +
                        "Version:       \t" + AppVersion + "\r\n" +
                        "Build date:    \t" + AppBuildDate + "\r\n" +
                        "Modified:      \t" + AppLocallyModified.ToString() + "\r\n" +
                        "Debug:         \t" + AppDebug.ToString() + "\r\n" +
                        "Hardware rev.: \t" + AppHardwareRevision.ToString() + "\r\n";
                }
            }

            /// <summary>
            /// A non-zero lite flag gives true. From version 1.0.7 on, the freestyle adapter check
            /// requires this flag to be 0.
            /// </summary>
            public bool AppDb2Lite
            {
                get
                {
                    byte retval = 0;
                    DaliBuster2CommStack.Instance(device_id).ReadByte(NR_APP, DEF, NO_APP_DB2LITE, out retval);
                    return retval != 0;
                }
            }
        }

        /// <summary>
        /// Trigger records live at 1 + id in the trigger group, and each refers to up to three
        /// actions by id. Enable and Disable write one shared enable record, separate from the
        /// per-trigger Arm flag set by Save.
        /// </summary>
        public sealed class DaliBuster2Triggers
        {
            private class Trigger : ITrigger
            {
                int id;
                int device_id;
                DaliBuster2Actions actions;

                private byte[] FillArray(byte[] array, byte value)
                {
                    for (int i = 0; i < array.Length; ++i)
                        array[i] = value;
                    return array;
                }

                /// <summary>
                /// Bits and BitMask start as 8 zero bytes and Action as three empty slots, which
                /// Save sends as 0xFF each.
                /// </summary>
                public Trigger(int id, int device_id, DaliBuster2Actions actions)
                {
                    this.id = id;
                    this.device_id = device_id;
                    this.actions = actions;
                    Bits = new byte[8];
                    BitMask = new byte[8];
                    Action = new IAction[3];
                }

                public int Id
                {
                    get
                    {
                        return id;
                    }
                }

                public byte ErrorCode { get; set; }
                public byte NumberOfBits { get; set; }
                public byte[] Bits { get; set; }
                public byte[] BitMask { get; set; }
                public IAction[] Action { get; set; }

                public bool Save()
                {
                    ObjTrigger_t obj = new ObjTrigger_t();
                    obj.ErrorCode = ErrorCode;
                    obj.NumberOfBits = NumberOfBits;
                    if (Bits != null)
                    {
                        // Bits and BitMask are sent as exactly 8 bytes, truncated or zero-padded.
                        // When they are null, the record's default is sent.
                        byte[] tmp = new byte[8];
                        Array.Copy(Bits, tmp, Math.Min(tmp.Length, Bits.Length));
                        obj.Bits = tmp;
                    }
                    if (BitMask != null)
                    {
                        byte[] tmp = FillArray(new byte[8], 0);
                        Array.Copy(BitMask, tmp, Math.Min(tmp.Length, BitMask.Length));
                        obj.BitMask = tmp;
                    }
                    if (Action != null)
                    {
                        List<byte> list = new List<byte>();
                        foreach (var it in Action)
                        {
                            // Empty action slots are stored as 0xFF.
                            if (it == null)
                                list.Add(0xff);
                            else
                                list.Add((byte)it.Id);
                        }
                        // Example: actions {action 2, null, null} are sent as 2, 0xFF, 0xFF. Each
                        // id is cast to a byte.
                        obj.Action = list.ToArray();
                    }
                    // Every save re-arms the trigger.
                    obj.Arm = 1;      // All changes to the trigger should reset the arming

                    return DaliBuster2CommStack.Instance(device_id).Write(NR_TRIGGER_REC, DEF, (byte)(1 + Id), obj.Serialize());
                }

                public bool Recall()
                {
                    ObjTrigger_t obj = new ObjTrigger_t();
                    byte[] data = obj.Serialize();
                    if (!DaliBuster2CommStack.Instance(device_id).Read(NR_TRIGGER_REC, DEF, (byte)(1 + Id), ref data))
                        return false;
                    obj = Base.Serialization.Deserialize<ObjTrigger_t>(data);
                    ErrorCode = obj.ErrorCode;
                    NumberOfBits = obj.NumberOfBits;
                    // Bits and BitMask take the deserialized arrays directly, so their length
                    // comes from the record type.
                    Bits = obj.Bits;
                    BitMask = obj.BitMask;
                    List<IAction> actions = new List<IAction>();
                    // Ids are mapped back through the action list. Ids at or beyond the action
                    // count, including 0xFF, become null.
                    foreach (var it in obj.Action)
                        actions.Add(this.actions[it]);
                    Action = actions.ToArray();
                    return true;
                }

                /// <summary>
                /// Null arrays print as " null" and empty action slots as " [null]". Bytes use
                /// unpadded hex such as 0x1.
                /// </summary>
                public override string ToString()
                {
                    string str_Bits = "";
                    if (Bits == null)
                        str_Bits += " null";
                    else
                        foreach (var it in Bits)
                            str_Bits += " 0x" + it.ToString("X");
                    string str_BitMask = "";
                    if (BitMask == null)
                        str_BitMask += " null";
                    else
                        foreach (var it in BitMask)
                            str_BitMask += " 0x" + it.ToString("X");
                    string str_Action = "";
                    if (Action == null)
                        str_Action += " null";
                    else
                        foreach (var it in Action)
                        {
                            if (it == null)
                                str_Action += " [null]";
                            else
                                str_Action += " [" + it.ToString() + "]";
                        }
                    return string.Format("ErrorCode: {0}, NumberOfBits: {1}, Bits: {2}, BitMask: {3}, Action: {4}"
                        , ErrorCode, NumberOfBits, str_Bits, str_BitMask, str_Action);


                }
            }

            int device_id;
            DaliBuster2Triggers.Trigger[] triggers;

            /// <summary>
            /// Every trigger shares the single DaliBuster2Actions instance built in Init, so Recall
            /// resolves action ids against those actions.
            /// </summary>
            internal DaliBuster2Triggers(int device_id, int number_of_triggers, DaliBuster2Actions actions)
            {
                this.device_id = device_id;
                List<DaliBuster2Triggers.Trigger> triggers = new List<DaliBuster2Triggers.Trigger>();
                for (int i = 0; i < number_of_triggers; ++i)
                    triggers.Add(new DaliBuster2Triggers.Trigger(i, device_id, actions));
                this.triggers = triggers.ToArray();
            }

            /// <summary>
            /// Uses the same bounds rule as the action and injector indexers.
            /// </summary>
            public ITrigger this[int Id]
            {
                get
                {
                    if (Id >= triggers.Count())
                        return null;
                    return triggers[Id];
                }
            }

            public int Length
            {
                get
                {
                    return triggers.Length;
                }
            }

            /// <summary>
            /// The write result is discarded, so Enable and Disable cannot report failure.
            /// </summary>
            public void Enable()
            {
                DaliBuster2CommStack.Instance(device_id).Write(NR_TRIGGER_ENABLE, DEF, 0, new ObjTriggerEnable_t(true).Serialize());
            }

            public void Disable()
            {
                DaliBuster2CommStack.Instance(device_id).Write(NR_TRIGGER_ENABLE, DEF, 0, new ObjTriggerEnable_t(false).Serialize());
            }

            /// <summary>
            /// Every trigger record is sent with Arm set to 1, so saving re-arms each trigger.
            /// Failed writes are not reported.
            /// </summary>
            public void Save()
            {
                foreach (var it in triggers)
                    it.Save();
            }

            public void Recall()
            {
                foreach (var it in triggers)
                    it.Recall();
            }
        }
    }
}
