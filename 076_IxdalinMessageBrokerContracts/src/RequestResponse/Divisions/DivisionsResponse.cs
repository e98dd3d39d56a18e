namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Divisions
{
    using System.Collections.Generic;

    using Ixdalin.MessageBroker.Contracts.Payloads;

    /// <summary>
    ///     Divisions response.
    /// </summary>
    /// <seealso cref="Ixdalin.MessageBroker.Contracts.RequestResponse.IResponse" />
    public class DivisionsResponse : IResponse
    {
        /// <summary>
        ///     Gets or sets the divisions.
        /// </summary>
        /// <value>
        ///     The divisions.
        /// </value>
        public IList<Division> Divisions { get; set; }

        /// <summary>
        /// Gets or sets the paging response.
        /// </summary>
        /// <value>
        /// The paging response.
        /// </value>
        public PagingResponse PagingResponse { get; set; }
    }
}
