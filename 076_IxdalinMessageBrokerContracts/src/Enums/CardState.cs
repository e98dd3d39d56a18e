namespace Ixdalin.MessageBroker.Contracts.Enums
{
    /// <summary>
    /// The state of a card in the access control domain.
    /// </summary>
    public enum CardState
    {
        /// <summary>
        /// The card is valid.
        /// </summary>
        ValidCard = 1,

        /// <summary>
        /// The card that is unknown or not found.
        /// </summary>
        UnknownCard = 2,

        /// <summary>
        /// The card that is marked as deleted.
        /// </summary>
        DeletedCard = 3,

        /// <summary>
        /// The card that is invalid.
        /// </summary>
        InvalidCard = 4,

        /// <summary>
        /// The card that is blacklisted.
        /// </summary>
        BlackListedCard = 5,

        /// <summary>
        /// The card that is validated from validation module.
        /// </summary>
        InvalidCardType = 6,

        /// <summary>
        /// The card that is validated from validation module.
        /// </summary>
        InvalidCardUsageType = 7,

        /// <summary>
        /// The card that is validated from validation module.
        /// </summary>
        InvalidDateTimeFrame = 8,

        /// <summary>
        /// The card that is validated from validation module.
        /// </summary>
        UnknownCredentialHolder = 9,

        /// <summary>
        /// The card that is validated from validation module.
        /// </summary>
        LockedCredentialHolder = 10,

        /// <summary>
        /// The card that is validated from validation module.
        /// </summary>
        InvalidCredentialHolderClass = 11
    }
}
