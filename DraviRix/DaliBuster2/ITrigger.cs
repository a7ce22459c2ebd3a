namespace DraviRix.DaliBuster2
{
    /// <summary>
    /// Triggers are stored sorted for performance, numeric sorted on the bits
    /// Will allow DaliBusters to react on triggers and execute certain actions
    /// on that trigger.
    /// </summary>
    public interface ITrigger
    {
        int Id { get; }
        byte ErrorCode { get; set; }
        byte NumberOfBits { get; set; }
        /// <summary>
        /// Bits and BitMask pair up byte for byte; NumberOfBits says how many bits take part.
        /// </summary>
        byte[] Bits { get; set; }
        /// <summary>
        /// These actions are executed when this trigger's interrupt occurs.
        /// </summary>
        IAction[] Action { get; set; }

        //
        // Summary:
        //     Only capture the bits marked true in the mask
        //
        // Returns:
        //     if true all bits are compared, if false then only the bits in the Bits array
        //     where the corresponding bit in the mask array is set are Compared
        byte[] BitMask { get; set; }
        bool Save();
        bool Recall();
    }
}
