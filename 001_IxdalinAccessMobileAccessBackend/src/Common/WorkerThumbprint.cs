/*
 * Background service that runs a single pass at host startup. It creates a DI scope, resolves the
 * invite service and awaits UpdateAllWithCurrentThumbprintAsync once, with no loop or repeat.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Interfaces;

namespace Ixdalin.Access.MobileAccessBackend.Common;

[ExcludeFromCodeCoverage]
public class WorkerThumbprint : Microsoft.Extensions.Hosting.BackgroundService
{
    private readonly ILogger<WorkerThumbprint> Logger;
    private readonly IServiceScopeFactory ScopeFactory;

    public WorkerThumbprint(ILogger<WorkerThumbprint> logger, IServiceScopeFactory scopeFactory)
    {
        Logger = logger;
        ScopeFactory = scopeFactory;
        Logger.LogInformation("[Custom][WorkerThumbprint] Worker Thumbprint - starting");
    }

    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        Logger.LogInformation("[Custom][WorkerThumbprint] Worker Thumbprint - started");
        // If shutdown was already requested, the update is skipped; the token is not passed to the
        // update call itself.
        if (!stoppingToken.IsCancellationRequested)
        {
            try
            {
                // A scope is created because the hosted service lives for the whole app and cannot
                // hold scoped services directly. Disposing it at the end of the block releases the
                // resolved services.
                using var scope = ScopeFactory.CreateScope();
                var inviteService = scope.ServiceProvider.GetRequiredService<IInviteService>();

                await inviteService.UpdateAllWithCurrentThumbprintAsync().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so the service completes without faulting the
                // host.
                Logger.LogError(ex, "[Custom][WorkerThumbprint] " + ex.Message);
            }
        }
    }
}
