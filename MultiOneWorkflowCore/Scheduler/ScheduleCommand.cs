namespace Scheduler
{
    /// <summary>
    /// One line of a schedule file: a DALI forward frame, written as its address byte and its
    /// opcode or data byte in hexadecimal, and "twice" for a command the gear take only when sent
    /// twice, e.g. "FF 20 twice" (RESET to all gear) or "FF A0" (QUERY ACTUAL LEVEL).
    /// </summary>
    public class ScheduleCommand
    {
        public int LineNumber { get; set; }

        public string Line { get; set; }

        public ushort Frame { get; set; }

        public bool SendTwice { get; set; }

        public byte AddressByte => (byte)(Frame >> 8);
    }
}
