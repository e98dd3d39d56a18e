/*
 * Registers AutoMapper with profile types from the main project and its AMS, MAP5000 and
 * backup-restore modules.
 */
using Ixdalin.VALVOZA.AMS.Integration.Infrastructure.AutoMapper;
using Ixdalin.VALVOZA.BackupRestore.Infrastructure.AutoMapper;
using Ixdalin.VALVOZA.Infrastructure.AutoMapper;
using Ixdalin.VALVOZA.MAP5000.Integration.Infrastructure.AutoMapper;
using ConfigurationProfile = Ixdalin.VALVOZA.Infrastructure.AutoMapper.ConfigurationProfile;
using Microsoft.AspNetCore.Builder;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.DependencyInjection;

namespace Ixdalin.VALVOZA.Configuration
{
    [ExcludeFromCodeCoverage]
    internal static class ConfigureMappings
    {
        public static void AddMappings(this WebApplicationBuilder builder)
        {

            // The two IntegrationProfile types share a name, so each is written with its
            // namespace; ConfigurationProfile is pinned by the alias above.
            var profiles = new []
            {
                typeof(ConfigurationProfile),
                typeof(CurrentUserProfile),
                typeof(DeviceHistoryProfile),
                typeof(DeviceProfile),
                typeof(Map5000ClientProfile),
                typeof(MessageBrokerProfile),
                typeof(PersonProfile),
                typeof(AMS.Integration.Infrastructure.AutoMapper.IntegrationProfile),
                typeof(MAP5000.Integration.Infrastructure.AutoMapper.IntegrationProfile),
                typeof(BackupRestoreProfile)
            };

            // The types act as assembly markers: each assembly holding one of them is scanned, so
            // every profile in those assemblies is registered, not only the listed ones.
            builder.Services.AddAutoMapper(profiles);
        }
    }
}
