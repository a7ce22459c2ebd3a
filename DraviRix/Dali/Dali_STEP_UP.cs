/*
 * Declares STEP_UP as an arc-power-control command with a fixed frame pattern.
 */
namespace DraviRix.Dali
{
    public class Dali_STEP_UP : DaliObjectBase
    {
        public Dali_STEP_UP()
            : base(DaliCommands.STEP_UP, DaliCommandType.ArcPowerControl, "YAAAAAA1:00000011", false, false)
        {
        }
    }
}
