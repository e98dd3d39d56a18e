/*
 * An Autofac module that registers application services. VersionProvider is the only one made a
 * single shared instance, and the rest use Autofac's default of a new instance per resolve.
 */
using Autofac;
using Ixdalin.VALVOZA.Common.Providers;
using Ixdalin.VALVOZA.Middlewares;
using Ixdalin.VALVOZA.Providers;
using Ixdalin.VALVOZA.Application;
using Ixdalin.VALVOZA.Processors;
using Ixdalin.VALVOZA.Common.Services;
using Ixdalin.VALVOZA.Application.DeviceHistories.Services;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Infrastructure.AutofacModules
{
    [ExcludeFromCodeCoverage]
    internal sealed class ApplicationModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // AsImplementedInterfaces exposes the type under every interface it implements, so it
            // can be injected through any of them.
            builder.RegisterType<ResourcesProvider>().AsImplementedInterfaces();

            builder.RegisterType<VersionProvider>().As<IVersionProvider>().SingleInstance();

            // Registering the type as itself as well as IMiddleware lets it be resolved by its
            // concrete type, which is how ASP.NET Core looks up factory-based middleware.
            builder.RegisterType<LicensingMiddleware>().As<IMiddleware>().AsSelf();

            builder.RegisterType<PasswordHasher<string>>().As<IPasswordHasher<string>>();

            builder.RegisterType<ExceptionTranslator>().As<IExceptionTranslator>();

            builder.RegisterType<DeviceHistoryPurgingService>().As<IDeviceHistoryPurgingService>();

            builder.RegisterType<LocalUserProcessor>().AsImplementedInterfaces();
        }
    }
}
