/*
 * Holds a printer's name, type and connection flag, all fixed when the object is built.
 */
namespace PrinterModule
{
    public class PrinterInformation
    {
        /// <summary>
        /// The constructor is internal and the setters are private, so code outside this assembly
        /// can only read these values.
        /// </summary>
        internal PrinterInformation(string name, PrinterType type, bool connected)
        {
            Name = name;
            Type = type;
            Connected = connected;
        }

        public string Name { get; private set;}

        public PrinterType Type { get; private set; }

        public bool Connected { get; private set; }
    }
}
