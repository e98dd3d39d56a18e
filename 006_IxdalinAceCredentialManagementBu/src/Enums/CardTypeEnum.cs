namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Enums
{
    /// <summary>
    /// Values are implicit: PlasticCard is 0 and MobileAccess is 1. Reordering changes them.
    /// </summary>
    public enum CardTypeEnum
    {
        PlasticCard,
        MobileAccess,

        /// <summary>
        /// Names the services use for the two card types
        /// </summary>
        Card = PlasticCard,
        Mobile = MobileAccess,
    }
}
