using System.Collections.Concurrent;
using Ixdalin.MessageBroker.Contracts.RequestResponse;
using Ixdalin.MessageBroker.Integration.Configuration;
using MassTransit;

namespace Ixdalin.MessageBroker.Integration.Tests;

public sealed class DomainQuery : IDomainSpecificRequest
{
    public string DomainId { get; set; }

    public string Text { get; set; }
}

public sealed class RuntimeQuery : IRequest
{
    public string Text { get; set; }
}

public sealed class Answer : IResponse
{
    public string Text { get; set; }
}

public sealed class Work
{
    public string Name { get; set; }

    public int DelayMs { get; set; }
}

public sealed class DomainQueryConsumer : IConsumer<DomainQuery>
{
    public Task Consume(ConsumeContext<DomainQuery> context) =>
        context.RespondAsync(new Answer { Text = context.Message.DomainId + ":" + context.Message.Text });
}

public sealed class RuntimeQueryConsumer : IConsumer<RuntimeQuery>
{
    public Task Consume(ConsumeContext<RuntimeQuery> context) =>
        context.RespondAsync(new Answer { Text = "runtime:" + context.Message.Text });
}

public sealed class WorkConsumer : IConsumer<Work>
{
    public static readonly ConcurrentQueue<string> Done = new();

    public async Task Consume(ConsumeContext<Work> context)
    {
        await Task.Delay(context.Message.DelayMs);
        Done.Enqueue(context.Message.Name);
    }
}

/// <summary>
/// A service's own broker configuration, as VALVOZA writes one: consumers and request clients in the container,
/// a domain-filtered endpoint and a one-at-a-time work endpoint at bus build, a request endpoint once the application has started.
/// </summary>
public sealed class TestConfiguration : IMessageBrokerConfiguration
{
    private readonly string _workQueue = "acehost-work-" + Guid.NewGuid().ToString("N");

    public Uri WorkAddress { get; private set; }

    private readonly string _domainQueue = "acehost-domain-" + Guid.NewGuid().ToString("N");

    public void ConfigureContainer(IBusRegistrationConfigurator config)
    {
        config.AddConsumer<DomainQueryConsumer>();
        config.AddConsumer<RuntimeQueryConsumer>();
        config.AddConsumer<WorkConsumer>();
        config.AddRequestClient<DomainQuery>(RequestTimeout.After(s: 2));
        config.AddRequestClient<RuntimeQuery>(RequestTimeout.After(s: 2));
    }

    public void ConfigureEndpoints(IRegistrationContext context, IRabbitMqBusFactoryConfigurator config)
    {
        config.ReceiveEndpoint(_domainQueue, e =>
        {
            e.AutoDelete = true;
            e.Durable = false;
            e.UseDomainMessageFilter("VALVOZA");
            e.ConfigureConsumer<DomainQueryConsumer>(context);
        });

        config.ReceiveEndpoint(_workQueue, e =>
        {
            e.AutoDelete = true;
            e.Durable = false;
            e.PrefetchCount = 10;
            e.ConcurrentMessageLimit = 1;
            e.ConfigureConsumer<WorkConsumer>(context);
            WorkAddress = e.InputAddress;
        });
    }

    public void ConfigureRuntimeEndpoints(IRegistrationContext context, IEndpointBusRegistrationConfigurator config)
    {
        config.ReceiveEndpoint(e => e.ConfigureConsumer<RuntimeQueryConsumer>(context));
    }
}
