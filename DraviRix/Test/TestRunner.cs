namespace DraviRix.Test
{
    /// <summary>
    /// An empty marker type. Instruments find its assembly by this type, and read their
    /// settings (LOG_DIR) from that assembly's .dll.config.
    /// </summary>
    public static class TestRunner
    {
    }
}
