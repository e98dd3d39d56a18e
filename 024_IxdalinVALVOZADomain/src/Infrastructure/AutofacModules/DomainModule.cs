using Autofac;
using Ixdalin.VALVOZA.Application.SynchronizationConfig.Services;
using Ixdalin.VALVOZA.Domain.Services;
using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Infrastructure.AutofacModules;

/// <summary>
/// Registers the domain services. The synchronization settings are read through the caching
/// decorator, which needs an IMemoryCache from the host.
/// </summary>
[ExcludeFromCodeCoverage]
public sealed class DomainModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        builder.RegisterType<PersonService>().AsImplementedInterfaces();
        builder.RegisterType<PersonToSyncService>().AsImplementedInterfaces();
        builder.RegisterType<PersonDeviceAssignmentService>().AsImplementedInterfaces();
        builder.RegisterType<DeviceService>().AsImplementedInterfaces();
        builder.RegisterType<DeviceGroupService>().AsImplementedInterfaces();
        builder.RegisterType<DeviceAssignmentService>().AsImplementedInterfaces();
        builder.RegisterType<MultiUserRangesService>().AsImplementedInterfaces();
        builder.RegisterType<BackupRestoreConfigurationService>().AsImplementedInterfaces();
        builder.RegisterType<BackupRestoreHistoryService>().AsImplementedInterfaces();
        builder.RegisterType<SynchronizationConfigurationService>().As<ISynchronizationConfigurationService>();
        builder.RegisterDecorator<SynchronizationConfigServiceCachingDecorator, ISynchronizationConfigurationService>();
    }
}
