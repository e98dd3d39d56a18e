/*
 * A background worker that pulls active visits from ACE every five minutes and syncs them into
 * local visits. Each pass uses a fresh DI scope. It reads the last sync time from a stored
 * setting, fetches visits since then, and creates any visits that the sync reports as missing. It
 * then reassigns mobile cards and notifies all hub clients. The checkpoint only advances after a
 * successful fetch.
 */
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.Common.Hubs;

namespace Ixdalin.Ace.VisitorManagement.Common
{
    /// <summary>
    /// Worker de sincronização das informações na base de dados local e o iom.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class WorkerSync : BackgroundService
    {
        private readonly ILogger<WorkerSync> Logger;
        private readonly IServiceScopeFactory ScopeFactory;
        /// <summary>
        /// Fixed key of the setting that stores the time of the last successful sync.
        /// </summary>
        private readonly Guid settingLastSyncID = new("0BBB1C5C-665A-4A44-A420-7538F0AB849D");


        public WorkerSync(ILogger<WorkerSync> logger, IServiceScopeFactory scopeFactory)
        {
            Logger = logger;
            ScopeFactory = scopeFactory;
            Logger.LogInformation("[Custom][WorkerSync] Worker sync - starting");
        }

        protected override async Task ExecuteAsync(CancellationToken stoppingToken)
        {
            Logger.LogInformation("[Custom][WorkerSync] Worker Sync - started");

            while (!stoppingToken.IsCancellationRequested)
            {
                try
                {
                    Logger.LogTrace("[Custom][WorkerSync] Worker Sync - processes");

                    // A new scope on each loop iteration gives fresh scoped services, which are
                    // disposed at the end of the try block.
                    using var scope = ScopeFactory.CreateScope();

                    var configurationService = scope.ServiceProvider.GetRequiredService<IConfigurationService>();
                    var aceService = scope.ServiceProvider.GetRequiredService<IAceService>();
                    var visitService = scope.ServiceProvider.GetRequiredService<IVisitService>();
                    var mobileAccessService = scope.ServiceProvider.GetRequiredService<IMobileAccessService>();
                    var hubContext = scope.ServiceProvider.GetRequiredService<IHubContext<VisitHub>>();

                    //Setting para guardar a última data que foi feito a sincronização
                    var now = DateTime.Now;

                    var date = await configurationService.GetSettingAsync<DateTime>(settingLastSyncID).ConfigureAwait(false);

                    //Se for a primeira vez que é executada a sincronização, o date deve ser preenchido com o now.AddDays(-365).
                    if (date.Year < 1900)
                        date = now.AddDays(-365);

                    // The stored time is local, so it is converted to UTC before querying ACE.
                    var resultVisitors = await aceService.GetActiveVisitsAsync(date.ToUniversalTime()).ConfigureAwait(false);

                    // When the result is not a success, the checkpoint stays unchanged, so the
                    // next pass queries the same window again.
                    if (resultVisitors.ResultCode == Ixdalin.Ace.VisitorManagement.Common.Enums.ResultCode.Success)
                    {
                        // An empty result still reaches the checkpoint update, so the window moves
                        // forward.
                        if (resultVisitors.Model.Any())
                        {
                            Logger.LogInformation($"[Custom][WorkerSync] Number of visitors: {resultVisitors.Model.Count}");

                            var updated_result = await visitService.SyncDataFromACEAsync(resultVisitors.Model).ConfigureAwait(false);

                            if (updated_result.NeedRefreshUI)
                            {
                                // Counts items across all dictionary entries. For example, entries
                                // holding 2 and 3 items give 5.
                                var total_created_visits = updated_result.NeedToCreateVisits.Sum(c => c.Value.Count);

                                if (total_created_visits > 0)
                                {
                                    Logger.LogInformation($"[Custom][WorkerSync] Found a visits that was created through the AMS: {total_created_visits}");

                                    // Collects every ACE visitor ID into one list, so all visitors
                                    // are fetched in a single call before the visits are created.
                                    var aceVisitorIds = updated_result.NeedToCreateVisits.SelectMany(v => v.Value.Select(a => a.ACEVisitorID)).ToList();

                                    var aceVisitor = await aceService.GetVisitorsAsync(aceVisitorIds).ConfigureAwait(false);

                                    await visitService.CreateVisitFromACEAsync(aceVisitor, updated_result.NeedToCreateVisits).ConfigureAwait(false);
                                }


                                Logger.LogInformation("[Custom][WorkerSync]Sync mobile cards with Mobile Access Backend");
                                await mobileAccessService.ReAssignmentCardsAsync().ConfigureAwait(false);

                                // Broadcasts "visitUpdated" to every connected client with no
                                // payload. The token only cancels the send.
                                await hubContext.Clients.All
                                    .SendAsync("visitUpdated", stoppingToken)
                                    .ConfigureAwait(false);
                            }
                        }

                        // Stores the time captured before the fetch, so changes made during this
                        // pass fall inside the next window.
                        await configurationService.SetSettingAsync(settingLastSyncID, now).ConfigureAwait(false);
                    }

                    Logger.LogTrace("[Custom][WorkerSync] Worker sync - end processes");
                }
                catch (Exception ex)
                {
                    // Any exception is logged and the loop continues. If it is thrown before the
                    // checkpoint is saved, the window is retried on the next pass.
                    Logger.LogError(ex, "[Custom][WorkerSync] " + ex.Message);
                }

                Logger.LogInformation("[Custom][WorkerSync] Worker Sync - processes done");
                // Waits 300000 ms, which is five minutes. A cancellation during the wait throws
                // and ends the worker.
                await Task.Delay(300000, stoppingToken).ConfigureAwait(false);
            }
        }
    }
}
