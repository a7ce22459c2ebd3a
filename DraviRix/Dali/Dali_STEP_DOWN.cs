/*
 * Declares STEP_DOWN as an arc-power-control command with a fixed frame pattern.
 */
namespace DraviRix.Dali
{
    public class Dali_STEP_DOWN : DaliObjectBase
    {
        public Dali_STEP_DOWN()
            : base(DaliCommands.STEP_DOWN, DaliCommandType.ArcPowerControl, "YAAAAAA1:00000100", false, false)
        {
        }
    }
}
