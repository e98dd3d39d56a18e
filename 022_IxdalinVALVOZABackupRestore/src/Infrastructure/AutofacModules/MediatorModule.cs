/*
 * Scans this module's assembly so MediatR can resolve request handlers with and without responses,
 * notification handlers and FluentValidation validators.
 */
using System.Diagnostics.CodeAnalysis;
using Autofac;
using MediatR;

namespace Ixdalin.VALVOZA.BackupRestore.Infrastructure.AutofacModules;

[ExcludeFromCodeCoverage]
internal class MediatorModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        _ = builder.RegisterAssemblyTypes(this.ThisAssembly)
                   .AsClosedTypesOf(typeof(IRequestHandler<,>));

        _ = builder.RegisterAssemblyTypes(this.ThisAssembly)
                   .AsClosedTypesOf(typeof(IRequestHandler<>));

        _ = builder.RegisterAssemblyTypes(this.ThisAssembly)
                   .AsClosedTypesOf(typeof(INotificationHandler<>));

        // Validators are filtered by IValidator<> and registered under all their interfaces,
        // unlike handlers, which are registered only as their closed handler types.
        _ = builder.RegisterAssemblyTypes(this.ThisAssembly)
                   .Where(t => t.IsClosedTypeOf(typeof(FluentValidation.IValidator<>)))
                   .AsImplementedInterfaces();
    }
}
