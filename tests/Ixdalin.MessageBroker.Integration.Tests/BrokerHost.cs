using Autofac.Extensions.DependencyInjection;
using Ixdalin.MessageBroker.Integration;
using Ixdalin.MessageBroker.Integration.Configuration;
using Ixdalin.MessageBroker.Integration.Options;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace Ixdalin.MessageBroker.Integration.Tests;

/// <summary>
/// Builds a host the way a service joins the broker: Autofac container, settings bound from section
/// MessageBrokerSettings, UseMessageBroker with the service's own configuration. RabbitMQ runs on this machine.
/// </summary>
internal static class BrokerHost
{
    public static Dictionary<string, string> LocalSettings() => new()
    {
        ["MessageBrokerSettings:Address"] = "rabbitmq://127.0.0.1/",
        ["MessageBrokerSettings:Username"] = "guest",
        ["MessageBrokerSettings:Password"] = "guest",
    };

    public static IHost Build(IMessageBrokerConfiguration configuration, Dictionary<string, string> settings = null)
    {
        return Host.CreateDefaultBuilder()
            .UseEnvironment(Environments.Production)
            .UseServiceProviderFactory(new AutofacServiceProviderFactory())
            .ConfigureAppConfiguration(c => c.AddInMemoryCollection(settings ?? LocalSettings()))
            .ConfigureServices((context, services) => services.AddOptions<MessageBrokerSettings>()
                .Bind(context.Configuration.GetSection("MessageBrokerSettings")))
            .UseMessageBroker(configuration)
            .Build();
    }
}
