namespace Ixdalin.MessageBroker.Contracts.RequestResponse.CredentialHolders
{
    using Ixdalin.MessageBroker.Contracts.Payloads;

    /// <summary>
    ///     Revoke card from Credential Holder request.
    /// </summary>
    /// <seealso cref="Ixdalin.MessageBroker.Contracts.RequestResponse.IRequest" />
    /// <seealso cref="IRequest" />
    public class RevokeCardFromCredentialHolderRequest : IRequest
    {
        /// <summary>
        ///     Gets or sets the card identifier.
        /// </summary>
        /// <value>
        ///     The card identifier.
        /// </value>
        public string CardId { get; set; }

        /// <summary>
        ///     Gets or sets the credential holder identifier.
        /// </summary>
        /// <value>
        ///     The credential holder identifier.
        /// </value>
        public string CredentialHolderId { get; set; }

        /// <summary>
        ///     Gets or sets the user context.
        /// </summary>
        /// <value>The user context.</value>
        public UserContext UserContext { get; set; }
    }
}
