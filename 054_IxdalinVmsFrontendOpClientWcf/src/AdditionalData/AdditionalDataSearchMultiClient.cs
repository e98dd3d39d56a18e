/*
 * Forwards additional-data search start and cancel requests to the single-site searcher registered
 * for a server id. A start is routed by the ServerId carried in the query.
 */
using System;
using Ixdalin.Vms.Frontend.OpClient.Communication;
using Ixdalin.Vms.Shared.Communication.Client;
using Ixdalin.Vms.Shared.WebServices.ClientContracts;
using Ixdalin.Vms.Shared.WebServices.Contracts.AdditionalDataSearch;
using Ixdalin.Vms.Shared.WebServices.Contracts.Shared;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf.AdditionalData
{
    public class AdditionalDataSearchMultiClient : MultisiteClientBase<IAdditionalDataSearchServiceAsync, IAdditionalDataSearcher>, IAdditionalDataSearcher
    {
        public void StartSearch(SearchQuery<Guid> searchQuery, long maxNumberOfResults, IProgress<SearchResult> progress)
        {
            DoAction(x => x.StartSearch(searchQuery, maxNumberOfResults, progress), searchQuery.ServerId);
        }

        public void CancelSearch(Guid serverId)
        {
            DoAction(x => x.CancelSearch(serverId), serverId);
        }

        private void DoAction(Action<IAdditionalDataSearcher> action, Guid serverId)
        {
            IAdditionalDataSearcher client;
            // An unknown server is ignored. No search starts and the progress callback is never
            // called, so a caller waiting for a final report will not get one.
            if (!Clients.TryGetValue(serverId, out client))
            {
                return;
            }

            action(client);
        }
    }
}
