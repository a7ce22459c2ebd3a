/*
 * Lists the bus implementations, with explicit values from 0 to 2.
 */
namespace DraviRix.DaliBuster2
{
    public enum BusImplementation
    {
        DaliExtreme = 0, //DaliExtreme Hardware
        DaliPowerSupply = 1,
        DaliAwg = 2,
    }
}
