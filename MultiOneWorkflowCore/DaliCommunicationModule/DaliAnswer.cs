using System.Globalization;

namespace DaliCommunicationModule
{
    public enum DaliAnswerKind
    {
        NoAnswer,
        Answer,
        Collision
    }

    /// <summary>
    /// The backward frame that followed a forward frame: a byte, none, or a collision (gear that
    /// answered differently at once).
    /// </summary>
    public struct DaliAnswer
    {
        public DaliAnswer(DaliAnswerKind kind, byte value)
        {
            Kind = kind;
            Value = value;
        }

        public DaliAnswerKind Kind { get; }

        public byte Value { get; }

        /// <summary>
        /// YES (0xFF), the answer of a query that is true; several gear answering YES at once read
        /// as one YES.
        /// </summary>
        public bool IsYes => Kind == DaliAnswerKind.Answer && Value == 0xFF;

        public override string ToString()
        {
            return Kind == DaliAnswerKind.Answer ? string.Format(CultureInfo.InvariantCulture, "0x{0:X2}", Value) : Kind.ToString();
        }
    }
}
