namespace DraviRix.DaliBuster2Driver
{
    /// <summary>
    /// A note the user puts on the time line. A new marker has Id 0 until it is stored.
    /// </summary>
    public class Marker
    {
        public Marker(ulong timestamp, string text, long id)
        {
            Timestamp = timestamp;
            Text = text;
            Id = id;
        }

        public long Id { get; set; }
        public ulong Timestamp { get; set; }
        public string Text { get; set; }

        public override string ToString()
        {
            return string.Format("{0}, {1}", Timestamp, Text);
        }
    }
}
