namespace Ixdalin.MessageBroker.Contracts.Enums
{
    /// <summary>
    /// Card types
    /// </summary>
    /// <remarks>
    /// Please see specification 02_PACS_Access_Control_Credentials.docx for details
    /// </remarks>
    public enum CardType
    {
        /// <summary>
        /// Card type is not known or not set
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Card type is Mifare DESfire
        /// </summary>
        MifareDESFire = 2,

        /// <summary>
        /// Card type is Legic Advant
        /// </summary>
        LegicAdvant = 4,
    }
}
