/*
 * Registers the backup and restore services with Autofac, then pulls in the mediator handler and
 * validator registrations and a further module. Each type is exposed only through the interfaces
 * it implements, so consumers must depend on those interfaces rather than the concrete classes.
 */
using System.Diagnostics.CodeAnalysis;
using Autofac;
using Ixdalin.VALVOZA.BackupRestore.Generators;
using Ixdalin.VALVOZA.BackupRestore.Operations;
using Ixdalin.VALVOZA.BackupRestore.Providers;
using Ixdalin.VALVOZA.BackupRestore.Services;

namespace Ixdalin.VALVOZA.BackupRestore.Infrastructure.AutofacModules;

[ExcludeFromCodeCoverage]
public sealed class BackupRestoreModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        _ = builder.RegisterType<BackupService>().AsImplementedInterfaces();
        _ = builder.RegisterType<RestoreService>().AsImplementedInterfaces();
        // The lock, notifier and state are single instances, so every service resolved from the
        // container shares one copy of them. The other types keep Autofac's default per-dependency
        // lifetime and get a new instance on each resolution.
        _ = builder.RegisterType<BackupRestoreLock>().AsImplementedInterfaces().SingleInstance();
        _ = builder.RegisterType<BackupRestoreNotifier>().AsImplementedInterfaces().SingleInstance();
        _ = builder.RegisterType<BackupDataProvider>().AsImplementedInterfaces();
        _ = builder.RegisterType<BackupRestoreState>().AsImplementedInterfaces().SingleInstance();
        _ = builder.RegisterType<RestoreDataProvider>().AsImplementedInterfaces();
        _ = builder.RegisterType<VersionCompatibilityChecker>().AsImplementedInterfaces();
        _ = builder.RegisterType<DatabasePurgerService>().AsImplementedInterfaces();
        _ = builder.RegisterType<BackupFileInterpreter>().AsImplementedInterfaces();
        _ = builder.RegisterType<BackupStore>().AsImplementedInterfaces();
        _ = builder.RegisterModule<MediatorModule>();
        _ = builder.RegisterModule<AutoFacModule>();
    }
}
