/*
 * Keeps one settings row in the database, creating it with a random company ID the first time it
 * is requested, and builds system info from it. GetOrCreateAsync reads the first Settings row and
 * only inserts when none exists, so later calls return the stored ID. GetSystemInfoAsync relies on
 * that call, so reading system info can also write the first row. The company name comes from
 * bound configuration, and the build version gets a date suffix when TimeBomb holds a cutoff.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Interfaces;
using Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Models;
using Ixdalin.Access.MobileAccessBackend.Common.Models;
using Ixdalin.Access.MobileAccessBackend.Data;
using Ixdalin.Access.MobileAccessBackend.Data.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Services
{
    public class SettingsService : BaseService<SettingsService>, ISettingsService
    {
        private readonly BackendContext _dbContext;
        private readonly SettingsConfig _settingsConfig;

        public SettingsService(ILogger<SettingsService> logger, IOptions<SettingsConfig> settingsConfig, BackendContext dbContext) : base(logger)
        {
            _dbContext = dbContext;
            _settingsConfig = settingsConfig.Value;
        }

        public async Task<Setting> GetOrCreateAsync(CancellationToken cancellationToken)
        {
            // Takes whichever row the query returns first with no ordering; with a single row that
            // is the one created below.
            var setting = await _dbContext.Settings.FirstOrDefaultAsync(cancellationToken);
            if (setting != null)
            {
                return setting;
            }

            var random = new Random();
            var bytes = new byte[4];
            random.NextBytes(bytes);
            // The ID is four random bytes written as decimals joined by dashes, each part 0 to
            // 255; bytes 12, 200, 7, 255 give "12-200-7-255".
            var companyId = string.Join("-", bytes);

            setting = new Setting
            {
                SettingId = Guid.NewGuid(),
                CompanyID = companyId
            };

            _dbContext.Settings.Add(setting);
            // Saving before returning means the new ID is stored, so the next call reads it back
            // instead of generating another.
            await _dbContext.SaveChangesAsync(cancellationToken);
            
            return setting;
        }

        public async Task<ResultModel<SystemInfo>> GetSystemInfoAsync(CancellationToken cancellationToken)
        {
            // Site ID is the stored CompanyID, not the configured company name.
            var settings = await GetOrCreateAsync(cancellationToken);

            return ResultModel<SystemInfo>.SuccessModelResult(
                new SystemInfo
                {
                    SiteID = settings.CompanyID,
                    CompanyName = _settingsConfig.CompanyName,
                    BuildVersion = GetBuildVersion()
                });
        }

        private static string GetBuildVersion()
        {
            var buildVersion = "3.0.122.65229";
            
            // As declared, EnabledUntil is null, so the version is returned without the suffix; a
            // set value appends its date as yyyy-MM-dd.
            if (TimeBomb.EnabledUntil.HasValue)
            {
                buildVersion += $" (limited to {TimeBomb.EnabledUntil?.Date:yyyy-MM-dd})";
            }

            return buildVersion;
        }
    }
}
