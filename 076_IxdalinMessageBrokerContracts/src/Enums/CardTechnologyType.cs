namespace Ixdalin.MessageBroker.Contracts.Enums
{
    /// <summary>
    /// Card technology types
    /// </summary>
    /// <remarks>
    /// Please see specification 02_PACS_Access_Control_Credentials.docx for details
    /// </remarks>
    public enum CardTechnologyType
    {
        /// <summary>
        /// Card technology type is not known or not set
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Card technology type is Mifare Classic
        /// </summary>
        MifareClassic = 1,

        /// <summary>
        /// Card technology type is Mifare Desfire
        /// </summary>
        MifareDesfire = 2,

        /// <summary>
        /// Card technology type is Legic Prime
        /// </summary>
        LegicPrime = 3,

        /// <summary>
        /// Card technology type is Legic Advant
        /// </summary>
        LegicAdvant = 4,

        /// <summary>
        /// Card technology type is IClass
        /// </summary>
        IClass = 5,

        /// <summary>
        /// Card technology type is HID Prox
        /// </summary>
        HidProx = 6,

        /// <summary>
        /// Card technology type is EM
        /// </summary>
        Em = 7,

        /// <summary>
        /// Card technology type is HiTag
        /// </summary>
        Hitag = 8,
    }
}
