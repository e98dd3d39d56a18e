/*
 * Hosted background service that applies data retention once an hour. Each pass opens a fresh DI
 * scope and reads the Custodian role's system configuration. If RetentionPeriodDays is positive,
 * it runs the retention and file-cleanup services with that number of days. A failure in a pass is
 * logged, and the loop waits for the next hour.
 */
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.CredentialManagement.Common.Enums;
using Ixdalin.Ace.CredentialManagement.Common.Models;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

namespace Ixdalin.Ace.CredentialManagement.Common
{
    [ExcludeFromCodeCoverage]
    public class Worker : Microsoft.Extensions.Hosting.BackgroundService
    {
        private readonly ILogger<Worker> Logger;
        private readonly IServiceScopeFactory ScopeFactory;
        public Worker(ILogger<Worker> logger, IServiceScopeFactory scopeFactory)
        {
            this.Logger = logger;
            this.ScopeFactory = scopeFactory;
            this.Logger.LogInformation("[Custom][Worker] Worker retention - starting");
        }

        protected override async Task ExecuteAsync(CancellationToken stoppingToken)
        {
            this.Logger.LogInformation("[Custom][Worker] Worker retention - started");
            while (!stoppingToken.IsCancellationRequested)
            {
                this.Logger.LogTrace("[Custom][Worker] Worker retention - processes");
                // The scope is created inside the loop, so scoped dependencies are resolved anew
                // and disposed on every pass.
                try
                {
                    using IServiceScope scope = this.ScopeFactory.CreateScope();
                    IFileService fileService = scope.ServiceProvider.GetRequiredService<IFileService>();
                    IRetentionPolicy retentionPolicy = scope.ServiceProvider.GetRequiredService<IRetentionPolicy>();
                    ResultModel<Dictionary<string, BusinessLibrary.Models.Configurations.ConfigurationSystemByGroup>> serviceResponse = await scope.ServiceProvider.GetRequiredService<IConfigurationService>().GetConfigurationSystemByRoleAsync(BusinessLibrary.Enums.UserRoleEnum.Custodian, "");
                    // This stays 0 when the configuration call does not return Ok, which skips
                    // cleanup.
                    int retentionPeriodDays = 0;
                    if (serviceResponse.ResultCode == ResultCode.Ok)
                    {
                        // A missing key or a non-numeric value throws here and is caught below,
                        // which skips that pass.
                        retentionPeriodDays = int.Parse(serviceResponse.Model["RetentionPeriodDays"].Value, CultureInfo.CurrentCulture);
                    }
                    if (retentionPeriodDays > 0)
                    {
                        // Each step is awaited before the next, so an exception skips the
                        // remaining steps until the next pass.
                        await retentionPolicy.ClearDataAsync(retentionPeriodDays);
                        await retentionPolicy.DeleteDataAsync(retentionPeriodDays);
                        await fileService.ClearFolderAsync(retentionPeriodDays);
                        await retentionPolicy.DeleteCardAsync(retentionPeriodDays);
                    }
                }
                catch (Exception ex)
                {
                    this.Logger.LogError(ex, "[Custom][Worker] Error while working on retention");
                }
                // The first pass runs at startup, and each later pass starts an hour after the
                // previous one ends. Cancelling the token throws from the delay, outside the try,
                // which ends the loop.
                await Task.Delay(TimeSpan.FromHours(1), stoppingToken);
            }
        }
    }
}
