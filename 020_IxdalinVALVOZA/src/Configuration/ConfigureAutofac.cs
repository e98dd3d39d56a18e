/*
 * Replaces the host's default dependency injection container with Autofac and returns the same
 * builder so calls can be chained.
 */
using System.Diagnostics.CodeAnalysis;
using Autofac;
using Autofac.Extensions.DependencyInjection;

namespace Ixdalin.VALVOZA.Configuration;

[ExcludeFromCodeCoverage]
internal static class ConfigureAutofac
{
    public static IHostBuilder UseAutofac(this IHostBuilder hostBuilder)
    {
        hostBuilder.UseServiceProviderFactory(new AutofacServiceProviderFactory());
        return hostBuilder;
    }
}
