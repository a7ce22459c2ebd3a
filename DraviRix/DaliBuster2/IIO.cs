/*
 * Names three I/O channels and an interface to read, write or toggle one.
 */
namespace DraviRix.DaliBuster2
{
    public enum IOChannel
    {
        Trigger = 0,
        Led = 1,
        Input1 = 2,
    }
    public interface IIO
    {
        IOChannel Channel { get; }
        bool Value { get; set; }
        void Toggle();
    }
}
