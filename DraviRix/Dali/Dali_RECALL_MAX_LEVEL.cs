/*
 * Declares RECALL_MAX_LEVEL as an arc-power-control command with its fixed frame pattern.
 */
namespace DraviRix.Dali
{
    public class Dali_RECALL_MAX_LEVEL : DaliObjectBase
    {
        public Dali_RECALL_MAX_LEVEL()
            : base(DaliCommands.RECALL_MAX_LEVEL, DaliCommandType.ArcPowerControl, "YAAAAAA1:00000101", false, false)
        {
        }
    }
}
