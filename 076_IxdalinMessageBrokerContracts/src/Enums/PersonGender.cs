namespace Ixdalin.MessageBroker.Contracts.Enums
{
    /// <summary>
    /// Person gender types
    /// </summary>
    public enum PersonGender
    {
        /// <summary>
        /// Gender is not known or not set
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Gender type is Male
        /// </summary>
        Male = 1,

        /// <summary>
        /// Gender type is Female
        /// </summary>
        Female = 2,
    }
}
