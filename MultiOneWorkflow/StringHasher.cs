/// <summary>
/// A multiply-xor string hash. The seed and the multiplier both come from BitOps.jj.
/// </summary>
internal sealed class StringHasher
{
    /// <summary>
    /// Compute hash code for a string
    /// </summary>
    /// <param name="s">string</param>
    /// <returns>hash of a string</returns>
    internal static uint ComputeHash(string s)
    {
        // A null string hashes to 0. An empty string returns the seed.
        if (s == null)
        {
            return 0;
        }

        uint hash = (uint)BitOps.jj(43);

        for (int i = BitOps.jj(0); i < s.Length; i += BitOps.jj(1))
        {
            // Each character is xored in and then multiplied. The uint arithmetic wraps around
            // silently on overflow, which the hash relies on.
            hash = (s[i] ^ hash) * (uint)BitOps.jj(44);
        }

        return hash;
    }
}
