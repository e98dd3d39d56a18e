namespace Ixdalin.MessageBroker.Contracts.RequestResponse.AccessAuthorizations
{
    using System.Collections.Generic;

    using Ixdalin.MessageBroker.Contracts.Payloads;

    /// <summary>
    ///     AccessAuthorizations response.
    /// </summary>
    /// <seealso cref="IResponse" />
    public class AccessAuthorizationResponse : IResponse
    {
        /// <summary>
        ///     Gets or sets the AccessAuthorizations.
        /// </summary>
        /// <value>
        ///     The AccessAuthorization.
        /// </value>
        public IList<AccessAuthorization> AccessAuthorizations { get; set; }

        /// <summary>
        ///     Gets or sets the paging response.
        /// </summary>
        /// <value>
        ///     The paging response.
        /// </value>
        public PagingResponse PagingResponse { get; set; }
    }
}
