/*
 * Runs an additional-data search against one server as a poll loop and streams each batch to the
 * caller through an IProgress<SearchResult>. StartSearchAsynchronously starts the search inside
 * one service session operation, then fetches results, waiting 500 ms after each Running result.
 * It counts rows from Incomplete and terminal batches, and it stops on a terminal state or when
 * the caller's row limit is reached, closing the cached session in both cases. A disabled client
 * is reported as a finished empty search rather than as an error. CancelSearchAsynchronously sends
 * a cancel request on the same client's session.
 */
using System;
using System.Threading.Tasks;
using Ixdalin.Vms.Shared.Communication.Client;
using Ixdalin.Vms.Shared.WebServices.ClientContracts;
using Ixdalin.Vms.Shared.WebServices.Contracts.AdditionalDataSearch;
using ILog = log4net.ILog;
using LogManager = log4net.LogManager;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf.AdditionalData
{
    public sealed class AdditionalDataSearchClient
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(AdditionalDataSearchClient));

        private readonly IClient<IAdditionalDataSearchServiceAsync> communicationClient;

        public AdditionalDataSearchClient(IClient<IAdditionalDataSearchServiceAsync> communicationClient)
        {
            this.communicationClient = communicationClient;
        }

        /// <summary>
        /// The caller gets no task back, so the outcome arrives only through progress reports. Only
        /// ClientDisabledException is caught here.
        /// </summary>
        public async void StartSearchAsynchronously(SearchParameter searchQuery, long maxNumberOfResults, IProgress<SearchResult> progress)
        {
            if (!communicationClient.IsClientEnabled)
            {
                LogAndReportClientDisabledError(progress);
                return;
            }

            try
            {
                // The whole poll loop runs as a single session operation. A false return from
                // TryCallOperationAsync leads to the fallback report below.
                if (!await communicationClient.Session.TryCallOperationAsync(async searchClient =>
                {
                    Logger.InfoFormat("Starting additional data search from {0} to {1}", searchQuery.StartTimeUtc, searchQuery.EndTimeUtc);

                    await searchClient.StartSearchAsync(searchQuery).ConfigureAwait(false);
                    bool running = true;

                    long numberOfResults = 0;

                    while (running)
                    {
                        // Running results are reported as they arrive and are not added to the row
                        // count. The loop then pauses before the next poll.
                        SearchResult result = await searchClient.GetSearchResultAsync();
                        switch (result.SearchState)
                        {
                            case SearchState.Running:
                                progress.Report(result);
                                await Task.Delay(TimeSpan.FromMilliseconds(500));
                                break;
                            case SearchState.Incomplete:
                                // With a limit of 10 and batches of 5 rows, the second Incomplete
                                // batch brings the count to 10. That batch is relabelled
                                // CompleteButLimited and reported, the session is closed and the
                                // loop stops. A limit of 0 or less never triggers this branch.
                                numberOfResults += result.SearchResultList.Length;
                                if (maxNumberOfResults > 0 && numberOfResults >= maxNumberOfResults)
                                {
                                    result.SearchState = SearchState.CompleteButLimited;
                                    progress.Report(result);
                                    // Closing the cached session here ends the search early,
                                    // before the server has reported a terminal state.
                                    communicationClient.CloseCachedSessionAsynchronously();
                                    running = false;
                                }
                                else
                                {
                                    progress.Report(result);
                                }

                                break;
                            case SearchState.Unknown:
                                // The exception leaves the session operation and is not caught by
                                // this method.
                                throw new InvalidOperationException("The search state unknown is not allowed.");
                            case SearchState.Cancelled:
                            case SearchState.TooWide:
                            case SearchState.Complete:
                            case SearchState.CompleteButLimited:
                                // Terminal batches are counted too, so they can also be
                                // relabelled. For example, Complete with 3 rows after 8 counted
                                // against a limit of 10 becomes CompleteButLimited, because 11 >=
                                // 10. TooWide and Cancelled are relabelled the same way.
                                running = false;

                                numberOfResults += result.SearchResultList.Length;
                                if (maxNumberOfResults > 0 && numberOfResults >= maxNumberOfResults)
                                {
                                    result.SearchState = SearchState.CompleteButLimited;
                                }

                                progress.Report(result);
                                communicationClient.CloseCachedSessionAsynchronously();
                                break;
                            default:
                                throw new ArgumentOutOfRangeException();
                        }
                    }
                }))
                {
                    // This report is made when the session operation returned false. It signals a
                    // finished search with progress 100 and leaves the row list unset.
                    progress.Report(
                                new SearchResult
                                {
                                    Progress = 100,
                                    SearchState = SearchState.Complete
                                });
                }
            }
            catch (ClientDisabledException)
            {
                // The client can become disabled after the check at the top. It then gets the same
                // finished, empty report.
                LogAndReportClientDisabledError(progress);
            }
        }

        /// <summary>
        /// Reports Complete with an empty row list and progress 100, so the caller's handler sees
        /// an ended search with no rows.
        /// </summary>
        private static void LogAndReportClientDisabledError(IProgress<SearchResult> progress)
        {
            Logger.InfoFormat("Client disabled. No communication possible.");

            SearchResult errorResult =
                new SearchResult
                {
                    Progress = 100,
                    SearchResultList = new SearchResultRow[0],
                    SearchState = SearchState.Complete
                };
            progress.Report(errorResult);
        }

        public void CancelSearchAsynchronously()
        {
            // A disabled client sends no cancel request.
            if (!communicationClient.IsClientEnabled)
            {
                return;
            }

            // The call is started but not awaited, so the method returns before the cancel reaches
            // the server.
            communicationClient.Session.CallOperation(async searchClient =>
                                                           {
                                                               await searchClient.CancelSearchAsync();
                                                           })
                .ConfigureAwait(false);
        }
    }
}
