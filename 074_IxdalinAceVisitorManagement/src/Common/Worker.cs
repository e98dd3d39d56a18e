using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Data;
using System.Globalization;

namespace Ixdalin.Ace.VisitorManagement.Common
{
    /// <summary>
    /// Sends the due notification e-mails every minute (their trigger times are hours and minutes)
    /// and runs the retention steps at start and hourly, as Credential Management's Worker does.
    /// </summary>
    public class Worker : BackgroundService
    {
        private readonly ILogger<Worker> Logger;
        private readonly IServiceScopeFactory ScopeFactory;

        public Worker(ILogger<Worker> logger, IServiceScopeFactory scopeFactory)
        {
            Logger = logger;
            ScopeFactory = scopeFactory;
            Logger.LogInformation("[Custom][Worker] Worker retention - starting");
        }

        protected override async Task ExecuteAsync(CancellationToken stoppingToken)
        {
            Logger.LogInformation("[Custom][Worker] Worker retention - started");
            var nextRetention = DateTime.MinValue;
            while (!stoppingToken.IsCancellationRequested)
            {
                try
                {
                    using var scope = ScopeFactory.CreateScope();
                    if (DateTime.UtcNow >= nextRetention)
                    {
                        nextRetention = DateTime.UtcNow.AddHours(1);
                        var fileService = scope.ServiceProvider.GetRequiredService<IFileService>();
                        var retentionPolicy = scope.ServiceProvider.GetRequiredService<IRetentionPolicy>();
                        var serviceResponse = await scope.ServiceProvider.GetRequiredService<IConfigurationService>().GetConfigurationSystemByRoleAsync(UserRoleEnum.Admin, "");
                        // Stays 0 when the configuration call fails, and then nothing is cleared this pass.
                        var retentionPeriodDays = 0;
                        if (serviceResponse.ResultCode == ResultCode.Success)
                            retentionPeriodDays = int.Parse(serviceResponse.Model[ConfigurationHelper.Key_RetentionPeriodDays].Value, CultureInfo.CurrentCulture);
                        // Zero or negative days turns retention off.
                        if (retentionPeriodDays > 0)
                        {
                            await retentionPolicy.ClearDataAsync(retentionPeriodDays);
                            await retentionPolicy.DeleteDataAsync(retentionPeriodDays);
                            await fileService.ClearFolderAsync(retentionPeriodDays);
                            await retentionPolicy.DeleteCardAsync(retentionPeriodDays);
                        }
                    }
                    await scope.ServiceProvider.GetRequiredService<INotificationService>().SendNotifications();
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex, "[Custom][Worker] Error while working on retention");
                }
                await Task.Delay(TimeSpan.FromMinutes(1), stoppingToken);
            }
        }
    }
}
