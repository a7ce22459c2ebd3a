namespace DraviRix.DaliBuster2Driver
{
    /// <summary>
    /// A log entry of the tester as the viewers show it: the fields of the wire struct ObjLogItem_t.
    /// </summary>
    public class DaliBuster2Log
    {
        public ulong Timestamp { get; set; }
        public LogEvents Event { get; set; }
        public uint Data { get; set; }

        public override string ToString()
        {
            return string.Format("{0}, {1}, {2}", Timestamp, Event, Data);
        }
    }
}
