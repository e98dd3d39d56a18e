namespace Ixdalin.VALVOZA.Models.Maps
{
    /// <summary>
    /// Smart Key identification access methods.
    /// </summary>
    internal enum MapSmartKeyAccessType
    {
        /// <summary>
        /// PIN pad.
        /// </summary>
        PINpad,

        /// <summary>
        /// Token.
        /// </summary>
        Token,

        /// <summary>
        /// Token and PIN pad.
        /// </summary>
        TokenAndPINpad
    }
}
