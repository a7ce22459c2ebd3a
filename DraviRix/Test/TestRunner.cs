namespace DraviRix.Test
{
    /// <summary>
    /// The runner of the test scripts. Instruments find its assembly by this type, and read their
    /// settings (LOG_DIR) from that assembly's .dll.config.
    /// </summary>
    public static class TestRunner
    {
    }
}
