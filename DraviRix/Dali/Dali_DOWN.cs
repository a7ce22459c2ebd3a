/*
 * Declares DOWN as an arc-power-control command with a fixed frame pattern.
 */
namespace DraviRix.Dali
{
    public class Dali_DOWN : DaliObjectBase
    {
        public Dali_DOWN()
            : base(DaliCommands.DOWN, DaliCommandType.ArcPowerControl, "YAAAAAA1:00000010", false, false)
        {
        }
    }
}
