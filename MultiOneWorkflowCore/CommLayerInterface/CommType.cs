namespace CommLayerInterface
{
    /// <summary>
    /// The kind of interface the workflow talks to the device through. Each kind has one name:
    /// Dali for the wired DALI interfaces, Nfc for the NFC readers.
    /// </summary>
    public enum CommType
    {
        None,
        Dali,
        Nfc,
        UIP,
        OTC,
        BLUETOOTH,
        DALICommTypeDevice,
        ZigBeeCommTypeDevice,
        ArtnetCommTypeDevice,
        NfcCommTypeDevice
    }
}
