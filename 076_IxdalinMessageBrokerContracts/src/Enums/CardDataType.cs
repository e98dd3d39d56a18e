namespace Ixdalin.MessageBroker.Contracts.Enums
{
    /// <summary>
    /// Card data types
    /// </summary>
    /// <remarks>
    /// Please see specification 02_PACS_Access_Control_Credentials.docx for details
    /// </remarks>
    public enum CardDataType
    {
        /// <summary>
        /// Card data type is not known or not set
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Card data type is Serial number.
        /// </summary>
        SerialNumber = 1,

        /// <summary>
        /// Card data is sub-divided using Ixdalin encoding
        /// </summary>
        IxdalinEncoding = 2,
    }
}
