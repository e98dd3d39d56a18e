/*
 * Hosted worker that runs a person synchronization at start-up and then repeatedly, pausing
 * between rounds for the number of minutes in SettingsConfig. Each round resolves
 * PersonSyncService from a fresh async DI scope, so scoped dependencies are created and disposed
 * per round. Exceptions from a round are logged without stopping the loop.
 */
using Microsoft.Extensions.Hosting;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AppConfig;
using Microsoft.Extensions.Logging;

namespace Ixdalin.Ace.CredentialManagement.Common
{
    public class PersonSyncBackgroundService : BackgroundService
    {
        private readonly IServiceScopeFactory _scopeFactory;
        private readonly IOptionsMonitor<SettingsConfig> _settings;
        private readonly ILogger<PersonSyncBackgroundService> _logger;

        public PersonSyncBackgroundService(
            IServiceScopeFactory scopeFactory,
            IOptionsMonitor<SettingsConfig> settings,
            ILogger<PersonSyncBackgroundService> logger)
        {
            _scopeFactory = scopeFactory;
            _settings = settings;
            _logger = logger;
        }

        protected override async Task ExecuteAsync(CancellationToken stoppingToken)
        {
            // The doubled braces leave a literal {Minutes} placeholder in the template, which the
            // logger fills from the argument.
            _logger.LogInformation($"[Custom][PersonSyncBackgroundService] Worker Sync - synchronize every {{Minutes}} minutes", _settings.CurrentValue.PersonSyncTimeMinutes);

            while (!stoppingToken.IsCancellationRequested)
            {
                await SynchronizeAsync(stoppingToken);

                // Read again each round through IOptionsMonitor, so a changed setting applies from
                // the next pause. A value of 0 gives no pause.
                var time = _settings.CurrentValue.PersonSyncTimeMinutes;
                _logger.LogInformation($"[Custom][PersonSyncBackgroundService] Worker Sync - next synchronization in {{Minutes}} minutes", time);

                await Task.Delay(System.TimeSpan.FromMinutes(time), stoppingToken);
            }

            _logger.LogInformation("[Custom][PersonSyncBackgroundService] Worker Sync - cancelled");
        }

        private async Task SynchronizeAsync(CancellationToken cancellationToken)
        {
            try
            {
                _logger.LogInformation("[Custom][PersonSyncBackgroundService] Worker Sync - starting");

                // The scope is disposed when this method returns, whether the sync completes or
                // fails.
                await using var scope = _scopeFactory.CreateAsyncScope();
                var personSyncService = scope.ServiceProvider.GetRequiredService<PersonSyncService>();

                await personSyncService.SynchronizeAsync(cancellationToken);
            }
            catch (System.Exception ex)
            {
                _logger.LogError(ex, "[Custom][PersonSyncBackgroundService] Exception while syncing");
            }

            // Logged after both success and a caught failure.
            _logger.LogInformation("[Custom][PersonSyncBackgroundService] Worker Sync - processes done");
        }
    }
}
