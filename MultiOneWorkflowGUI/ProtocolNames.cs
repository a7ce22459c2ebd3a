using CommLayerInterface;
using MultiOneWorkflowGUI.Resources;

/// <summary>
/// This class contains static methods to show more information which is used across gui modules.
/// </summary>
internal class ProtocolNames
{
    #region Methods

    /// <summary>
    /// Gets the string representation of the protocol. A protocol without a display string returns
    /// the enum member's name.
    /// </summary>
    /// <param name="protocol">The protocol.</param>
    /// <returns>The string representation.</returns>
    public static string GetProtocolName(CommType protocol)
    {
        // Only these four protocols have dedicated display strings; every other value falls to
        // the default branch.
        switch (protocol)
        {
            case CommType.DALICommTypeDevice:
                return NonLocalizableStrings.GuiUtility_Protocols_Dali;
            case CommType.ZigBeeCommTypeDevice:
                return NonLocalizableStrings.GuiUtility_Protocols_Zigbee;
            case CommType.ArtnetCommTypeDevice:
                return NonLocalizableStrings.GuiUtility_Protocols_ArtNet;
            case CommType.NfcCommTypeDevice:
                return NonLocalizableStrings.GuiUtility_Protocols_Nfc;

            default:
                // The enum member name is shown as is, so renaming a CommType member changes the
                // text the user sees.
                return protocol.ToString();
        }
    }

    #endregion
}
