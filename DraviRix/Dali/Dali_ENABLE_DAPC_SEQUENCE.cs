/*
 * Declares ENABLE_DAPC_SEQUENCE as an arc-power-control command with a fixed frame pattern.
 */
namespace DraviRix.Dali
{
    public class Dali_ENABLE_DAPC_SEQUENCE : DaliObjectBase
    {
        public Dali_ENABLE_DAPC_SEQUENCE()
            : base(DaliCommands.ENABLE_DAPC_SEQUENCE, DaliCommandType.ArcPowerControl, "YAAAAAA1:00001001", false, false)
        {
        }
    }
}
