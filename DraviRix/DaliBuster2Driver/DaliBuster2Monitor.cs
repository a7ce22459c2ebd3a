namespace DraviRix.DaliBuster2Driver
{
    /// <summary>
    /// A recording of a tester's capture queues, as DaliBuster2.CreateMonitor gives it.
    /// </summary>
    public interface IMonitor
    {
    }

    /// <summary>
    /// The monitor a database script gets (see DaliMacro.MakeScript); scripts read the tester's id
    /// from it.
    /// </summary>
    public class DaliBuster2Monitor : IMonitor
    {
        public DaliBuster2Monitor(int deviceId)
        {
            DeviceId = deviceId;
        }

        public int DeviceId { get; private set; }
    }
}
