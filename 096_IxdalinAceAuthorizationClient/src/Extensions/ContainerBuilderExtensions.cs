/*
 * Wires this library into an Autofac container by registering AuthorizationModule, returning the
 * same builder so registrations can be chained; a null builder throws ArgumentNullException.
 */
using System;
using Autofac;
using Ixdalin.Ace.Authorization.Client.Infrastructure;


namespace Ixdalin.Ace.Authorization.Client.Extensions
{
    public static class ContainerBuilderExtensions
    {
        public static ContainerBuilder AddAmsAuthorizations(this ContainerBuilder builder)
        {
            ArgumentNullException.ThrowIfNull(builder, nameof(builder));

            builder.RegisterModule<AuthorizationModule>();

            return builder;
        }
    }
}
