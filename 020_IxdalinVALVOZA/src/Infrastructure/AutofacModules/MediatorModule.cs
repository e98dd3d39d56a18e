/*
 * Registers MediatR by assembly scanning. The library's own types come first, then this assembly's
 * request handlers, notification handlers and FluentValidation validators, so none of them has to
 * be listed by hand.
 */
using Autofac;
using FluentValidation;
using MediatR;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

namespace Ixdalin.VALVOZA.Infrastructure.AutofacModules
{
    [ExcludeFromCodeCoverage]
    internal class MediatorModule : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder
                .RegisterAssemblyTypes(typeof(IMediator).GetTypeInfo().Assembly)
                .AsImplementedInterfaces();

            // ThisAssembly is the assembly holding this module, so handlers defined in other
            // assemblies are not picked up.
            builder
                .RegisterAssemblyTypes(ThisAssembly)
                .AsClosedTypesOf(typeof(IRequestHandler<,>));

            // Covers handlers for requests that return no response value.
            builder
                .RegisterAssemblyTypes(ThisAssembly)
                .AsClosedTypesOf(typeof(IRequestHandler<>));

            builder
                .RegisterAssemblyTypes(ThisAssembly)
                .AsClosedTypesOf(typeof(INotificationHandler<>));

            builder
              .RegisterAssemblyTypes(ThisAssembly)
              .Where(t => t.IsClosedTypeOf(typeof(IValidator<>)))
              .AsImplementedInterfaces();
        }
    }
}
