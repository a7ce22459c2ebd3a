/*
 * Declares ON_AND_STEP_UP as an arc-power-control command with its fixed frame pattern.
 */
namespace DraviRix.Dali
{
    public class Dali_ON_AND_STEP_UP : DaliObjectBase
    {
        public Dali_ON_AND_STEP_UP()
            : base(DaliCommands.ON_AND_STEP_UP, DaliCommandType.ArcPowerControl, "YAAAAAA1:00001000", false, false)
        {
        }
    }
}
