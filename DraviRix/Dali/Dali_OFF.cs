/*
 * Declares OFF; the adaptors here read their default waveform settings from fresh instances.
 */
namespace DraviRix.Dali
{
    public class Dali_OFF : DaliObjectBase
    {
        public Dali_OFF()
            : base(DaliCommands.OFF, DaliCommandType.ArcPowerControl, "YAAAAAA1:00000000", false, false)
        {
        }
    }
}
