/*
 * Registers the infrastructure services with Autofac so that each one is resolved through the
 * interfaces it implements. The entropy provider is shared, while all other registrations get a
 * new instance per resolve by default, and the device and person repositories are wrapped by
 * licensed decorators.
 */
using System.Diagnostics.CodeAnalysis;

using Autofac;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.AccessProfileAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.SmartKeyProfileAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.ConfigurationAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.BackupRestoreHistoryAggregate;
using Ixdalin.VALVOZA.Domain.SeedWork;
using Ixdalin.VALVOZA.Infrastructure.Cryptography;
using Ixdalin.VALVOZA.Infrastructure.Repositories;
using Ixdalin.VALVOZA.Infrastructure.Services;

namespace Ixdalin.VALVOZA.Infrastructure.Infrastructure.AutofacModules;

[ExcludeFromCodeCoverage]
public sealed class InfrastructureModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        _ = builder.RegisterType<DeviceRepository>().AsImplementedInterfaces();
        // Anyone resolving IDeviceRepository receives DeviceLicensedRepository wrapping the
        // DeviceRepository registered above; the concrete class cannot be resolved by itself
        // because only its interfaces are exposed.
        builder.RegisterDecorator<DeviceLicensedRepository, IDeviceRepository>();
        _ = builder.RegisterType<DeviceAssignmentRepository>().AsImplementedInterfaces();
        _ = builder.RegisterType<DeviceGroupRepository>().AsImplementedInterfaces();
        _ = builder.RegisterType<DeviceHistoryRepository>().AsImplementedInterfaces();
        _ = builder.RegisterType<PersonRepository>().AsImplementedInterfaces();
        // Same decorator arrangement for persons: PersonLicensedRepository receives the inner
        // PersonRepository.
        builder.RegisterDecorator<PersonLicensedRepository, IPersonRepository>();

        _ = builder.RegisterType<PersonToSyncRepository>().AsImplementedInterfaces();
        _ = builder.RegisterType<AccessProfileRepository>().AsImplementedInterfaces();
        _ = builder.RegisterType<SmartKeyProfileRepository>().AsImplementedInterfaces();
        _ = builder.RegisterType<ConfigurationRepository>().AsImplementedInterfaces();
        _ = builder.RegisterType<BackupRestoreHistoryRepository>().AsImplementedInterfaces();

        // SingleInstance keeps one entropy provider for the container's whole lifetime, shared by
        // every component that asks for it.
        _ = builder.RegisterType<EntropyProvider>().AsImplementedInterfaces().SingleInstance();
        _ = builder.RegisterType<Hashing>().AsImplementedInterfaces();
        _ = builder.RegisterType<Encryption>().AsImplementedInterfaces();
        // Without a lifetime call these use Autofac's default, so each dependent gets its own
        // instance.
        _ = builder.RegisterType<DatabaseEncryptionProvider>().AsImplementedInterfaces();

        _ = builder.RegisterType<ConfigurationSerializer>().AsImplementedInterfaces();
        _ = builder.RegisterType<DateTimeProvider>().AsImplementedInterfaces();
        _ = builder.RegisterType<LicenseCheckService>().AsImplementedInterfaces();
        _ = builder.RegisterType<Encoder>().AsImplementedInterfaces();
        _ = builder.RegisterType<DataCompressor>().AsImplementedInterfaces();
    }
}
