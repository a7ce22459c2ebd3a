/*
 * Declares GO_TO_LAST_ACTIVE_LEVEL as an arc-power-control command with a fixed frame pattern.
 */
namespace DraviRix.Dali
{
    public class Dali_GO_TO_LAST_ACTIVE_LEVEL : DaliObjectBase
    {
        public Dali_GO_TO_LAST_ACTIVE_LEVEL()
            : base(DaliCommands.GO_TO_LAST_ACTIVE_LEVEL, DaliCommandType.ArcPowerControl, "YAAAAAA1:00001010", false, false)
        {
        }
    }
}
