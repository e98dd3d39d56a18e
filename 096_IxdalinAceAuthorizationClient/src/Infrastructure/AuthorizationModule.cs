/*
 * Autofac module that adds the base registrations plus ClaimsTransformation as ASP.NET Core's
 * IClaimsTransformation, so authenticated principals are enriched from the authorization service.
 */
using System.Diagnostics.CodeAnalysis;
using Autofac;
using Ixdalin.Ace.Authorization.Client.Services;
using Microsoft.AspNetCore.Authentication;

namespace Ixdalin.Ace.Authorization.Client.Infrastructure
{
    [ExcludeFromCodeCoverage]
    public sealed class AuthorizationModule: Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterModule<AuthorizationBaseModule>();
            builder.RegisterType<ClaimsTransformation>().As<IClaimsTransformation>();
        }
    }
}
