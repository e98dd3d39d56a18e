/*
 * Logs the host's lifecycle: when the background service runs it logs starting, then registers
 * callbacks on the lifetime's started, stopping and stopped tokens so each transition is logged
 * when the host signals it.
 */
namespace Ixdalin.Ace.PeripheralDeviceAddon.Hardware.Services
{
    public class ApplicationLifetimeLoggingService : BackgroundService
    {
        private readonly IHostApplicationLifetime _lifetime;
        private readonly ILogger<ApplicationLifetimeLoggingService> _logger;

        public ApplicationLifetimeLoggingService(IHostApplicationLifetime lifetime, ILogger<ApplicationLifetimeLoggingService> logger)
        {
            _lifetime = lifetime;
            _logger = logger;
        }

        protected override Task ExecuteAsync(CancellationToken stoppingToken)
        {
            _logger.LogInformation("Application is starting");

            _lifetime.ApplicationStarted.Register(() =>
            {
                _logger.LogInformation("Application is started");
            });

            _lifetime.ApplicationStopping.Register(() =>
            {
                _logger.LogInformation("Application is stopping");
            });

            _lifetime.ApplicationStopped.Register(() =>
            {
                _logger.LogInformation("Application is stopped");
            });

            // Returning a completed task ends ExecuteAsync at once; the registered callbacks still
            // fire later because they are attached to the lifetime tokens, not to this method.
            return Task.CompletedTask;
        }
    }
}
