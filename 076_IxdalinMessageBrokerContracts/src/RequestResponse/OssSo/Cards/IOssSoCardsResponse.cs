using System.Collections.Generic;
using Ixdalin.MessageBroker.Contracts.Payloads;
using Ixdalin.MessageBroker.Contracts.Payloads.OssSo;
using OssSoCard = Ixdalin.MessageBroker.Contracts.Payloads.OssSo.OssSoCard;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.OssSo.Cards
{
    public interface IOssSoCardsResponse : IResponse
    {
        /// <summary>
        /// A list of cards registration for the specific site.
        /// </summary>
        IList<OssSoCard> Cards { get; }

        /// <summary>
        /// Paging details for the Cards list.
        /// </summary>
        PagingResponse PagingResponse { get; }
    }
}
