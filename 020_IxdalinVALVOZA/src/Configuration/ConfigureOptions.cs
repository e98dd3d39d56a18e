/*
 * Binds seven options classes to their configuration sections by name, so other code can resolve
 * them through the options interfaces.
 */
using Ixdalin.VALVOZA.BackupRestore.Models;
using Ixdalin.VALVOZA.MAP5000.Client.Configurations;
using Ixdalin.VALVOZA.Models;
using Ixdalin.VALVOZA.Synchronization.Configuration;
using Microsoft.AspNetCore.Builder;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.DependencyInjection;

namespace Ixdalin.VALVOZA.Configuration
{
    [ExcludeFromCodeCoverage]
    internal static class ConfigureOptions
    {
        public static void AddOptions(this WebApplicationBuilder builder)
        {
            // Registers the options infrastructure; the generic AddOptions calls below would
            // register it as well, and a repeated registration is harmless.
            builder.Services.AddOptions();
            // Read per scope by ConfigureDatabase; binding is deferred, so a missing section
            // leaves every property at its default value, which sends the database setup to SQL
            // Server.
            builder.Services.AddOptions<DatabaseOptions>().Bind(builder.Configuration.GetSection("DatabaseOptions"));
            builder.Services.AddOptions<ClientAppOptions>().Bind(builder.Configuration.GetSection("ClientApp"));
            builder.Services.AddOptions<DeviceHistoryOptions>().Bind(builder.Configuration.GetSection("DeviceHistoryOptions"));
            builder.Services.AddOptions<SynchronizationOptions>().Bind(builder.Configuration.GetSection("SynchronizationOptions"));
            builder.Services.AddOptions<PanelOptions>().Bind(builder.Configuration.GetSection("PanelOptions"));
            builder.Services.AddOptions<BackupOptions>().Bind(builder.Configuration.GetSection("BackupOptions"));
            builder.Services.AddOptions<CleanupOptions>().Bind(builder.Configuration.GetSection("CleanupOptions"));
        }
    }
}
