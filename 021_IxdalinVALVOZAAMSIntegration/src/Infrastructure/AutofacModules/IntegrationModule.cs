/*
 * Autofac module that binds the integration services to their interfaces. Registrations without a
 * lifetime get Autofac's default of a new instance per resolve. The event publisher, licensing
 * service and event type provider are shared singletons. ILicensingService resolves to the caching
 * decorator wrapped around LicensingService.
 */
using Autofac;
using Ixdalin.VALVOZA.AMS.Integration.Events;
using Ixdalin.VALVOZA.AMS.Integration.Licensing;
using Ixdalin.VALVOZA.AMS.Integration.Provider;
using Ixdalin.VALVOZA.Infrastructure.Services;
using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.AMS.Integration.Infrastructure.AutofacModules;

[ExcludeFromCodeCoverage]
public sealed class IntegrationModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        builder.RegisterType<AceProvider>().As<IAceProvider>();
        builder.RegisterType<CurrentUserProvider>().As<ICurrentUserProvider>();
        builder.RegisterType<AuditTrailService>().As<IAuditTrailService>();
        builder.RegisterType<EventPublisherService>().As<IEventPublisherService>().SingleInstance();
        builder.RegisterType<LicensingService>().As<ILicensingService>().SingleInstance();
        builder.RegisterDecorator<LicensingServiceCachingDecorator, ILicensingService>();
        builder.RegisterType<EventTypeProvider>().As<IEventTypeProvider>().SingleInstance();
    }
}
