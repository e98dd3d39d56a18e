using System;
using Ixdalin.Vms.Shared.WebServices.Contracts.AdditionalDataSearch;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf.AdditionalData
{
    /// <summary>
    /// Client proxy for the additional data search service.
    /// </summary>
    public interface IAdditionalDataSearcher
    {
        /// <summary>
        /// Requests additional data search.
        /// </summary>
        /// <param name="searchQuery">Additional data query.</param>
        /// <param name="maxNumberOfResults">The page size of the search result collection.</param>
        /// <param name="progress">Search result progress callback.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when a given parameter is null.</exception>
        void StartSearch(SearchQuery<Guid> searchQuery, long maxNumberOfResults, IProgress<SearchResult> progress);

        /// <summary>Cancels a search operation</summary>
        /// <param name="serverId">The management server id.</param>
        void CancelSearch(Guid serverId);
    }
}
