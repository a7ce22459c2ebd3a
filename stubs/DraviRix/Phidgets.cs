// Stands in for the Phidget21 .NET library's Phidgets.InterfaceKit, the USB relay and I/O board
// that RelayPhidgets drives. This one is a board with four outputs that attaches as the serial
// number it is opened with and keeps the output states it is set to.
namespace Phidgets
{
    public class InterfaceKit
    {
        private int? openedSerial;

        public InterfaceKitDigitalOutputCollection outputs { get; } = new InterfaceKitDigitalOutputCollection(4);
        public bool Attached { get; private set; }
        public int SerialNumber { get; private set; }
        public int Version { get { return 100; } }

        public void open(int serialNumber)
        {
            openedSerial = serialNumber;
        }

        public void waitForAttachment(int milliseconds)
        {
            Attached = openedSerial != null;
            SerialNumber = openedSerial ?? 0;
        }

        public void close()
        {
            Attached = false;
            openedSerial = null;
        }
    }

    public class InterfaceKitDigitalOutputCollection
    {
        private readonly bool[] states;

        public InterfaceKitDigitalOutputCollection(int count)
        {
            states = new bool[count];
        }

        public int Count { get { return states.Length; } }

        public bool this[int index]
        {
            get { return states[index]; }
            set { states[index] = value; }
        }
    }
}
