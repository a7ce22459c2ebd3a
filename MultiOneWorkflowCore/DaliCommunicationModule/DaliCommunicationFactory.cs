/*
 * Makes a new DaliCommHandler on each call; CommunicationManager keeps one.
 */
namespace DaliCommunicationModule
{
    public static class DaliCommunicationFactory
    {
        public static DaliCommHandler CreateDaliCommHandler()
        {
            return new DaliCommHandler();
        }
    }
}
