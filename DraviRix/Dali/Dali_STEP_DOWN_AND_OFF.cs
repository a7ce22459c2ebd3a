/*
 * Declares STEP_DOWN_AND_OFF as an arc-power-control command with its fixed frame pattern.
 */
namespace DraviRix.Dali
{
    public class Dali_STEP_DOWN_AND_OFF : DaliObjectBase
    {
        public Dali_STEP_DOWN_AND_OFF()
            : base(DaliCommands.STEP_DOWN_AND_OFF, DaliCommandType.ArcPowerControl, "YAAAAAA1:00000111", false, false)
        {
        }
    }
}
