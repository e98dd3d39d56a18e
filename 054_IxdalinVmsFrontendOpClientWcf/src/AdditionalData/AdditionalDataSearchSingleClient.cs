/*
 * Adapts the frontend search interface to one server's additional-data search service. It converts
 * a SearchQuery<Guid> into the service's SearchParameter and passes the search to an
 * AdditionalDataSearchClient built on the same communication client as the base class.
 * Cancellation is forwarded without the server id because the instance serves a single server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.Vms.Frontend.OpClient.Communication;
using Ixdalin.Vms.Shared.Communication.Client;
using Ixdalin.Vms.Shared.WebServices.ClientContracts;
using Ixdalin.Vms.Shared.WebServices.Contracts.AdditionalDataSearch;
using Ixdalin.Vms.Shared.WebServices.Contracts.Shared;
using AttributeCondition = Ixdalin.Vms.Shared.WebServices.Contracts.AdditionalDataSearch.AttributeCondition;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf.AdditionalData
{
    public class AdditionalDataSearchSingleClient : SingleSiteClient<IAdditionalDataSearchServiceAsync, IAdditionalDataSearcher>, IAdditionalDataSearcher
    {
        private readonly AdditionalDataSearchClient additionalDataSearchClient;

        public AdditionalDataSearchSingleClient(ICentralServerProxyInfo parent, IClient<IAdditionalDataSearchServiceAsync> client)
            : base(parent, client)
        {
            // Uses the client passed to the base, so the search helper and this class share one
            // enablement flag and one session.
            additionalDataSearchClient = new AdditionalDataSearchClient(client);
        }

        public void StartSearch(SearchQuery<Guid> searchQuery, long maxNumberOfResults, IProgress<SearchResult> progress)
        {
            additionalDataSearchClient.StartSearchAsynchronously(ConvertFrom(searchQuery), maxNumberOfResults, progress);
        }

        public void CancelSearch(System.Guid serverId)
        {
            additionalDataSearchClient.CancelSearchAsynchronously();
        }

        private static SearchParameter ConvertFrom(SearchQuery<Guid> searchQuery)
        {
            // Sources become the camera list. Rows per result call are fixed at 5. If every batch
            // holds 5 rows, a limit of 12 stops the search after the third batch, at 15 rows.
            SearchParameter searchParameter = new SearchParameter
            {
                Cameras = searchQuery.Sources.ToArray(),
                EndTimeUtc = searchQuery.EndTimeUtc,
                StartTimeUtc = searchQuery.StartTimeUtc,
                MaxSearchResultRowsPerCall = 5
            };

            // The array is sized from Attributes.Count and filled by a running index, so Count
            // must equal the number of pairs enumerated. An empty collection gives an empty
            // filter.
            AttributeCondition[] attributes = new AttributeCondition[searchQuery.Attributes.Count];

            int index = 0;
            // Each pair becomes one condition, in enumeration order. Duplicate keys are passed on
            // as separate conditions.
            foreach (KeyValuePair<string, string> pair in searchQuery.Attributes)
            {
                attributes[index++] = new AttributeCondition
                {
                    AttributeId = pair.Key,
                    AttributeValue = pair.Value
                };
            }

            searchParameter.AttributeFilter = attributes;

            return searchParameter;
        }
    }
}
