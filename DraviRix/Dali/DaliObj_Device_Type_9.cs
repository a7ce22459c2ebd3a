/*
 * Declares device type 9 DALI commands as DaliObjectBase subclasses that pass a fixed command, the
 * Configuration category, a bit pattern and two flags to the base constructor. All seven classes
 * set the first flag and clear the second. Their opcodes run one by one from 11100000 (224) to
 * 11100110 (230), and no enable or query class for device type 9 is declared here.
 */
using System.Windows.Forms;

namespace DraviRix.Dali
{
    /// <summary>
    /// Byte 224 is also used by SET_TEMPORARY_x_COORDINATE for device type 8, a Control command
    /// with the first flag clear.
    /// </summary>
    public class Dali_DEVICE_TYPE_9_STORE_DTR_AS_LEVEL_POINT_N : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_9_STORE_DTR_AS_LEVEL_POINT_N() :
            base(DaliCommands.DEVICE_TYPE_9_STORE_DTR_AS_LEVEL_POINT_N,
                            DaliCommandType.Configuration,
                "YAAAAAA1:11100000", true, false)
        {
        }
    }
    public class Dali_DEVICE_TYPE_9_STORE_DTR_AS_HOLD_TIME_POINT_N : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_9_STORE_DTR_AS_HOLD_TIME_POINT_N() :
            base(DaliCommands.DEVICE_TYPE_9_STORE_DTR_AS_HOLD_TIME_POINT_N,
                            DaliCommandType.Configuration,
                "YAAAAAA1:11100001", true, false)
        {
        }
    }
    public class Dali_DEVICE_TYPE_9_STORE_DTR_AS_SEQUENCER_FADE_TIME_POINT_N : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_9_STORE_DTR_AS_SEQUENCER_FADE_TIME_POINT_N() :
            base(DaliCommands.DEVICE_TYPE_9_STORE_DTR_AS_SEQUENCER_FADE_TIME_POINT_N,
                            DaliCommandType.Configuration,
                "YAAAAAA1:11100010", true, false)
        {
        }
    }
    public class Dali_DEVICE_TYPE_9_COPY_LEVEL_TO_POINT_N : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_9_COPY_LEVEL_TO_POINT_N() :
            base(DaliCommands.DEVICE_TYPE_9_COPY_LEVEL_TO_POINT_N,
                            DaliCommandType.Configuration,
                "YAAAAAA1:11100011", true, false)
        {
        }
    }
    /// <summary>
    /// 11100100 (228) here is the same byte as the device type 6 fast fade store and the device
    /// type 8 x step down.
    /// </summary>
    public class Dali_DEVICE_TYPE_9_COPY_TO_POINT_N : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_9_COPY_TO_POINT_N() :
            base(DaliCommands.DEVICE_TYPE_9_COPY_TO_POINT_N,
                            DaliCommandType.Configuration,
                "YAAAAAA1:11100100", true, false)
        {
        }
    }
    public class Dali_DEVICE_TYPE_9_STORE_DTR_AS_CONTROL_N : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_9_STORE_DTR_AS_CONTROL_N() :
            base(DaliCommands.DEVICE_TYPE_9_STORE_DTR_AS_CONTROL_N,
                            DaliCommandType.Configuration,
                "YAAAAAA1:11100101", true, false)
        {
        }
    }
    /// <summary>
    /// 11100110 (230), the top of this run, matches y_COORDINATE_STEP_DOWN for device type 8.
    /// </summary>
    public class Dali_DEVICE_TYPE_9_STORE_DTR_AS_CHANNEL_SELECTION : DaliObjectBase
    {
        public Dali_DEVICE_TYPE_9_STORE_DTR_AS_CHANNEL_SELECTION() :
            base(DaliCommands.DEVICE_TYPE_9_STORE_DTR_AS_CHANNEL_SELECTION,
                            DaliCommandType.Configuration,
                "YAAAAAA1:11100110", true, false)
        {
        }
    }
}
