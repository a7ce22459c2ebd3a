// Starts the stand-in for the DALI bus adapters and the LichtVision sniffer (../DaliAdapters) on one
// bus, from resource strings and gear given on the command line, for example
//     mono DaliAdapterBus.exe DIGIDIM_DALI::COM5 LICHTVISION_SNIFFER::COM6 new new 3:8
// in the folder where the program using them runs; it serves until its input ends.
namespace Stubs.DaliAdapters
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            DaliAdapterBus.Run(args);
        }
    }
}
