/*
 * Looks up a waveform by id; the getter returns null for every id.
 */
namespace DraviRix.DaliBuster2
{
    public sealed class AWG
    {
        public IWaveForm this[int WaveFormId]
        {
            get
            {
                return null;

            }
        }

    }
}
