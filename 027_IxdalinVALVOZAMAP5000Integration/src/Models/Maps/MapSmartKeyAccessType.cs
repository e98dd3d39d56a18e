namespace Ixdalin.VALVOZA.MAP5000.Integration.Models.Maps
{
    /// <summary>
    /// Defines the method of recognition of a SmartKey.
    /// </summary>
    public enum MapSmartKeyAccessType
    {
        /// <summary>
        /// Pin pad entry required for access.
        /// </summary>
        PINpad,

        /// <summary>
        /// Authentication via card (RFID/NFC).
        /// </summary>
        Token,

        /// <summary>
        /// Authentication via card and subsequent PIN entry.
        /// </summary>
        TokenAndPINpad
    }
}
