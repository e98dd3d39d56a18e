/*
 * Autofac module registering the user context provider, the DNS wrapper and the workstation name
 * resolver used by claims transformation.
 */
using System.Diagnostics.CodeAnalysis;
using Autofac;
using Ixdalin.Ace.Authorization.Client.Services;

namespace Ixdalin.Ace.Authorization.Client.Infrastructure
{
    [ExcludeFromCodeCoverage]
    public sealed class AuthorizationBaseModule: Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<UserContextProvider>().As<IUserContextProvider>();
            builder.RegisterType<WorkstationNameResolver>().As<IWorkstationNameResolver>();
            // Wraps the WorkstationNameResolver registration so consumers of
            // IWorkstationNameResolver get the caching decorator, which receives the plain
            // resolver as its inner.
            builder.RegisterDecorator<WorkstationNameResolverDecorator, IWorkstationNameResolver>();
            builder.RegisterType<DnsResolver>().As<IDnsResolver>();
        }
    }
}
