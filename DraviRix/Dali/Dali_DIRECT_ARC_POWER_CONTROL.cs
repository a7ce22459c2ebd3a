/*
 * Declares DIRECT_ARC_POWER_CONTROL as arc power control, sharing the frame pattern of Dali_DAPC.
 */
namespace DraviRix.Dali
{
    public class Dali_DIRECT_ARC_POWER_CONTROL : DaliObjectBase
    {
        public Dali_DIRECT_ARC_POWER_CONTROL()
            : base(DaliCommands.DIRECT_ARC_POWER_CONTROL, DaliCommandType.ArcPowerControl, "YAAAAAA0:XXXXXXXX", false, false)
        {
        }
    }
}
