using Ixdalin.MessageBroker.Integration.Exceptions;
using MassTransit;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Options;
using Xunit;

namespace Ixdalin.MessageBroker.Integration.Tests;

public sealed class BrokerFixture : IAsyncLifetime
{
    public TestConfiguration Configuration { get; } = new();

    public IHost Host { get; private set; }

    public async Task InitializeAsync()
    {
        Host = BrokerHost.Build(Configuration);
        await Host.StartAsync();
    }

    public async Task DisposeAsync()
    {
        await Host.StopAsync();
        Host.Dispose();
    }
}

public sealed class MessageBrokerTests : IClassFixture<BrokerFixture>
{
    private readonly BrokerFixture _fixture;

    public MessageBrokerTests(BrokerFixture fixture)
    {
        _fixture = fixture;
    }

    private async Task<Answer> AskAsync<T>(T request) where T : class
    {
        using var scope = _fixture.Host.Services.CreateScope();
        var client = scope.ServiceProvider.GetRequiredService<IRequestClient<T>>();
        return (await client.GetResponse<Answer>(request)).Message;
    }

    [Fact]
    public void Bus_started_from_settings_is_ready()
    {
        Assert.True(_fixture.Host.Services.GetRequiredService<IMessageBrokerStateProvider>().IsBusReady);
    }

    [Fact]
    public async Task Runtime_endpoint_consumer_answers_request_once_application_started()
    {
        Answer answer = null;
        // The endpoint is connected when the application has started; give its binding a moment.
        for (var attempt = 0; answer == null && attempt < 5; attempt++)
        {
            try
            {
                answer = await AskAsync(new RuntimeQuery { Text = "hello" });
            }
            catch (RequestTimeoutException) when (attempt < 4)
            {
            }
        }

        Assert.Equal("runtime:hello", answer.Text);
    }

    [Fact]
    public async Task Domain_filter_passes_requests_of_its_domain_and_drops_others()
    {
        var answer = await AskAsync(new DomainQuery { DomainId = "VALVOZA", Text = "x" });
        Assert.Equal("VALVOZA:x", answer.Text);

        await Assert.ThrowsAsync<RequestTimeoutException>(() => AskAsync(new DomainQuery { DomainId = "AMS", Text = "y" }));
    }

    [Fact]
    public async Task Expired_message_waiting_behind_a_busy_consumer_is_dropped()
    {
        var provider = _fixture.Host.Services.GetRequiredService<ISendEndpointProvider>();
        var endpoint = await provider.GetSendEndpoint(_fixture.Configuration.WorkAddress);
        var id = Guid.NewGuid().ToString("N");

        await endpoint.Send(new Work { Name = id + "-slow", DelayMs = 1500 });
        await endpoint.Send(new Work { Name = id + "-expiring" }, context => context.TimeToLive = TimeSpan.FromMilliseconds(400));
        await endpoint.Send(new Work { Name = id + "-last" });

        for (var i = 0; i < 100 && !WorkConsumer.Done.Contains(id + "-last"); i++)
        {
            await Task.Delay(100);
        }

        Assert.Contains(id + "-slow", WorkConsumer.Done);
        Assert.Contains(id + "-last", WorkConsumer.Done);
        Assert.DoesNotContain(id + "-expiring", WorkConsumer.Done);
    }
}

public sealed class MessageBrokerSettingsTests
{
    private static async Task<Exception> StartFailureAsync(Dictionary<string, string> settings)
    {
        using var host = BrokerHost.Build(new TestConfiguration(), settings);
        var exception = await Record.ExceptionAsync(() => host.StartAsync());
        Assert.NotNull(exception);
        return exception;
    }

    private static IEnumerable<Exception> Chain(Exception exception)
    {
        for (var e = exception; e != null; e = e.InnerException)
        {
            yield return e;
        }
    }

    [Fact]
    public async Task Missing_password_stops_the_bus_host()
    {
        var settings = BrokerHost.LocalSettings();
        settings.Remove("MessageBrokerSettings:Password");

        var exception = await StartFailureAsync(settings);

        Assert.Contains(Chain(exception), e => e.Message == "Missing login for RabbitMQ");
    }

    [Fact]
    public async Task Settings_without_address_are_invalid()
    {
        var settings = BrokerHost.LocalSettings();
        settings.Remove("MessageBrokerSettings:Address");

        var exception = await StartFailureAsync(settings);

        Assert.Contains(Chain(exception), e => e is OptionsValidationException);
    }

    [Fact]
    public async Task Ssl_login_without_certificate_is_refused()
    {
        var settings = BrokerHost.LocalSettings();
        settings["MessageBrokerSettings:UseSsl"] = "true";

        var exception = await StartFailureAsync(settings);

        Assert.Contains(Chain(exception), e => e.Message == "Failed to configure RabbitMQ for SSL, no certificate can be resolved");
    }

    [Fact]
    public async Task Publishing_after_the_bus_stopped_is_refused()
    {
        using var host = BrokerHost.Build(new TestConfiguration());
        await host.StartAsync();
        var bus = host.Services.GetRequiredService<IBus>();
        await host.StopAsync();

        Assert.False(host.Services.GetRequiredService<IMessageBrokerStateProvider>().IsBusReady);
        await Assert.ThrowsAsync<MessageBrokerNotReadyException>(() => bus.Publish(new Work { Name = "late" }));
    }
}
