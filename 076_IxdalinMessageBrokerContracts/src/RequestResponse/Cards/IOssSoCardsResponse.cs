/*
 * Response carrying a list of OssSoCard records together with the paging details for that list.
 */
namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Cards
{
    using System.Collections.Generic;
    using Payloads;

    public interface IOssSoCardsResponse : IResponse
    {
        IList<OssSoCard> Cards { get; }

        PagingResponse PagingResponse { get; }
    }
}
