/*
 * Looks up an I/O by channel; the getter returns null for every channel.
 */
namespace DraviRix.DaliBuster2
{
    public sealed class IO
    {
        public IIO this[IOChannel channel]
        {
            get
            {
                return null;
            }
        }

    }
}
