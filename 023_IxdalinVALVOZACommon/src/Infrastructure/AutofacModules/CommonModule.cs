/*
 * Autofac module that registers the common services. The cursor serializer, cursor service, lock
 * and action-starter facade are singletons. FileService gets Autofac's per-dependency default.
 */
using Autofac;
using Ixdalin.VALVOZA.Common.Facades;
using Ixdalin.VALVOZA.Common.Services;
using Ixdalin.VALVOZA.Infrastructure.Services;
using System.Diagnostics.CodeAnalysis;
using Lock = Ixdalin.VALVOZA.Common.Services.Lock;

namespace Ixdalin.VALVOZA.Common.Infrastructure.AutofacModules;

[ExcludeFromCodeCoverage]
public sealed class CommonModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        builder.RegisterType<FileService>().AsImplementedInterfaces();
        builder.RegisterType<CursorSerializer>().As<ICursorSerializer>().SingleInstance();
        builder.RegisterType<CursorService>().As<ICursorService>().SingleInstance();
        // A single Lock instance is shared by every ILock consumer, and the facade relies on it to
        // serialize its start checks.
        builder.RegisterType<Lock>().As<ILock>().SingleInstance();
        builder.RegisterType<ActionStarterFacade>().AsImplementedInterfaces().SingleInstance();
        builder.RegisterType<ActionStarterFacade>().As<IRestoreMode>().SingleInstance();
    }
}
