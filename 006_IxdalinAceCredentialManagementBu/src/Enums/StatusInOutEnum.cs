namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Enums
{
    /// <summary>
    /// Contains all Status for InOut
    /// </summary>
    public enum StatusInOutEnum
    {
        /// <summary>
        /// Not arrived in company
        /// </summary>
        Arriving,
        /// <summary>
        /// Arrived in company
        /// </summary>
        InHouse,
        /// <summary>
        /// Left the company
        /// </summary>
        OutHouse,
        /// <summary>
        /// Departured from the company
        /// </summary>
        Departured
    }
}
