namespace Ixdalin.MessageBroker.Contracts.Enums
{
    /// <summary>
    /// Person class types
    /// </summary>
    /// <remarks>
    /// Please see specification 02_PACS_Access_Control_Credentials.docx for details
    /// </remarks>
    public enum PersonClassType
    {
        /// <summary>
        /// Person class type is not known or not set
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Person class type is Employee
        /// </summary>
        Employee = 1,

        /// <summary>
        /// Person class type is External Personnel
        /// </summary>
        ExternalPersonnel = 2,

        /// <summary>
        /// Person class type is Visitor
        /// </summary>
        Visitor = 3,

        /// <summary>
        /// Person class type is Guard
        /// </summary>
        Guard = 4,
    }
}
