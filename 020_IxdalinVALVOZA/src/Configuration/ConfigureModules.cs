/*
 * Registers the message broker and thirteen Autofac modules on the container builder. In Autofac a
 * later registration of the same service wins by default, so the order of these calls decides
 * which module's registration is used where they overlap.
 */
using Autofac;
using Ixdalin.Ace.Hosting.Authentication.Infrastructure;
using Ixdalin.MessageBroker.Integration;
using Ixdalin.VALVOZA.AMS.Integration.Infrastructure.AutofacModules;
using Ixdalin.VALVOZA.BackupRestore.Infrastructure.AutofacModules;
using Ixdalin.VALVOZA.Domain.Infrastructure.AutofacModules;
using Ixdalin.VALVOZA.Generators;
using Ixdalin.VALVOZA.Infrastructure.AutofacModules;
using Ixdalin.VALVOZA.Infrastructure.Infrastructure.AutofacModules;
using Ixdalin.VALVOZA.MAP5000.Client.Infrastructure.Autofac;
using Ixdalin.VALVOZA.MAP5000.Integration.Infrastructure.AutofacModules;
using Ixdalin.VALVOZA.Synchronization.Infrastructure.AutofacModules;
using Ixdalin.VALVOZA.Common.Infrastructure.AutofacModules;
using Microsoft.AspNetCore.Builder;
using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Configuration
{
    [ExcludeFromCodeCoverage]
    internal static class ConfigureModules
    {
        public static void RegisterModules(this ContainerBuilder builder)
        {
            // Message broker registrations go in before any module, so a module registering the
            // same service overrides them.
            builder.AddMessageBroker();
            builder.RegisterModule<ApplicationModule>();
            builder.RegisterModule<Map5000ClientModule>();
            builder.RegisterModule<MediatorModule>();
            builder.RegisterModule<HostingModule>();
            builder.RegisterModule<AutoFacModule>();
            builder.RegisterModule<DomainModule>();
            builder.RegisterModule<InfrastructureModule>();
            // Three modules named IntegrationModule, for AMS, MAP5000 and synchronization, are
            // told apart by their namespaces.
            builder.RegisterModule<AMS.Integration.Infrastructure.AutofacModules.IntegrationModule>();
            builder.RegisterModule<MAP5000.Integration.Infrastructure.AutofacModules.IntegrationModule>();
            builder.RegisterModule<Synchronization.Infrastructure.AutofacModules.IntegrationModule>();
            builder.RegisterModule<BackupRestoreModule>();
            builder.RegisterModule<CommonModule>();
        }
    }
}
