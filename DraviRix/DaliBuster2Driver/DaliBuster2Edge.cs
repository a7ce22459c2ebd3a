namespace DraviRix.DaliBuster2Driver
{
    /// <summary>
    /// One edge of the bus signal: its time in microseconds and its direction, 1 rising (bus
    /// high) and 0 falling.
    /// </summary>
    public class DaliBuster2Edge
    {
        public DaliBuster2Edge(ulong timestamp, int edge)
        {
            Timestamp = timestamp;
            Edge = edge;
        }

        public ulong Timestamp { get; set; }
        public int Edge { get; set; }

        public override string ToString()
        {
            return string.Format("{0}, {1}", Timestamp, Edge == 1 ? "rising" : "falling");
        }
    }
}
