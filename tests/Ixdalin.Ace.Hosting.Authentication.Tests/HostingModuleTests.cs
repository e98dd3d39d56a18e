using Autofac;
using Ixdalin.Ace.Core.Authentication;
using Ixdalin.Ace.Hosting.Authentication.Infrastructure;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Hosting.Internal;
using Xunit;

namespace Ixdalin.Ace.Hosting.Authentication.Tests;

public sealed class HostingModuleTests
{
    private static IContainer Container(string environment, Dictionary<string, string?> settings)
    {
        var builder = new ContainerBuilder();
        builder.RegisterInstance<IConfiguration>(new ConfigurationBuilder().AddInMemoryCollection(settings).Build());
        builder.RegisterInstance<IHostEnvironment>(new HostingEnvironment { EnvironmentName = environment });
        builder.RegisterModule<HostingModule>();
        return builder.Build();
    }

    [Fact]
    public void Development_api_secret_is_the_display_name_of_the_configured_api()
    {
        using var container = Container(Environments.Development, new()
        {
            ["ApiOptions:ApiName"] = "mumapi",
            ["ApiOptions:ApiDisplayName"] = "VALVOZA API",
        });

        var provider = container.Resolve<IApiSecretProvider>();

        Assert.Equal("mumapi", provider.ClientId);
        Assert.Equal("VALVOZA API", provider.GetSecret());
        Assert.Equal("mumapi", container.Resolve<IClientSecretProvider>().GetClientId());
    }

    [Fact]
    public void Production_secret_needs_an_https_endpoint()
    {
        using var container = Container(Environments.Production, new()
        {
            ["ApiOptions:ApiHostName"] = "valvoza.local",
            ["HttpServer:Endpoints:Http:Scheme"] = "http",
        });

        var exception = Assert.Throws<InvalidOperationException>(() => container.Resolve<IApiSecretProvider>().GetSecret());

        Assert.Equal("Missing HTTPS configuration for valvoza.local.", exception.Message);
    }
}
