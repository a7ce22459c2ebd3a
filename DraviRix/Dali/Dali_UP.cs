/*
 * Declares UP as an arc-power-control command with a fixed frame pattern.
 */
namespace DraviRix.Dali
{
    public class Dali_UP : DaliObjectBase
    {
        public Dali_UP()
            : base(DaliCommands.UP, DaliCommandType.ArcPowerControl, "YAAAAAA1:00000001", false, false)
        {
        }
    }
}
