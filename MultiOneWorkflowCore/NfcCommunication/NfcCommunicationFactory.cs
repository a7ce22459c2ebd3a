namespace NfcCommunication
{
    public static class NfcCommunicationFactory
    {
        /// <summary>
        /// With operatingModeEnabled the handler also offers NfcCommHandler.OperatingMode, which
        /// opens the first reader found without naming its port.
        /// </summary>
        public static NfcCommHandler CreateNfcCommunicationModule(bool operatingModeEnabled)
        {
            return new NfcCommHandler(operatingModeEnabled);
        }
    }
}
