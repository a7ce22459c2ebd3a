/*
 * Declares DAPC as an arc-power-control command with its fixed frame pattern.
 */
namespace DraviRix.Dali
{
    public class Dali_DAPC : DaliObjectBase
    {
        public Dali_DAPC()
            : base(DaliCommands.DAPC, DaliCommandType.ArcPowerControl, "YAAAAAA0:XXXXXXXX", false, false)
        {
        }
    }
}
