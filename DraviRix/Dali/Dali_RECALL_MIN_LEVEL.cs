/*
 * Declares RECALL_MIN_LEVEL as an arc-power-control command with its fixed frame pattern.
 */
namespace DraviRix.Dali
{
    public class Dali_RECALL_MIN_LEVEL : DaliObjectBase
    {
        public Dali_RECALL_MIN_LEVEL()
            : base(DaliCommands.RECALL_MIN_LEVEL, DaliCommandType.ArcPowerControl, "YAAAAAA1:00000110", false, false)
        {
        }
    }
}
