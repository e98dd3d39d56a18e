/*
 * Autofac module that registers DeviceProvider only under the interfaces it implements, with
 * Autofac's default lifetime of a new instance for each resolve.
 */
using Autofac;
using Ixdalin.VALVOZA.MAP5000.Integration.Providers;
using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.MAP5000.Integration.Infrastructure.AutofacModules;

[ExcludeFromCodeCoverage]
public sealed class IntegrationModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        builder.RegisterType<DeviceProvider>().AsImplementedInterfaces();
    }
}
