/*
 * Declares GO_TO_SCENE_0 as an arc-power-control command with its fixed frame pattern.
 */
namespace DraviRix.Dali
{
    public class Dali_GO_TO_SCENE_0 : DaliObjectBase
    {
        public Dali_GO_TO_SCENE_0()
            : base(DaliCommands.GO_TO_SCENE_0, DaliCommandType.ArcPowerControl, "YAAAAAA1:00010000", false, false)
        {
        }
    }
}
