namespace PrivilegesWrapper
{
    /// <summary>
    /// The licence library's answer to whether the licence is genuine, by the library's numbers.
    /// </summary>
    public enum GenuineCheckResult
    {
        Ok = 0,
        InvalidProductKey = 3,
        ProductNeedsToBeActivated = 4
    }
}
