// Stand-in for the Access Management System (AMS) on the message broker (RabbitMQ): a bus with one
// receive endpoint whose consumers (AmsConsumers) answer VALVOZA's requests from an in-memory AmsDirectory.
// The console program (Program.cs) and the tests start this same class.
using MassTransit;

namespace Stubs.AmsResponder;

public sealed class AmsResponder : IAsyncDisposable
{
    private readonly IBusControl _bus;

    /// <param name="address">The broker, e.g. rabbitmq://127.0.0.1/.</param>
    /// <param name="entityPrefix">Put before every exchange and queue name, so that a test run's requests reach
    /// only its own responder; the requesting bus must use the same prefix. Null for the plain names.</param>
    public AmsResponder(Uri address, string username, string password, string entityPrefix = null, Action<string> log = null)
    {
        log ??= _ => { };
        _bus = Bus.Factory.CreateUsingRabbitMq(cfg =>
        {
            cfg.Host(address, h =>
            {
                h.Username(username);
                h.Password(password);
            });

            if (!string.IsNullOrEmpty(entityPrefix))
            {
                cfg.MessageTopology.SetEntityNameFormatter(new PrefixEntityNameFormatter(cfg.MessageTopology.EntityNameFormatter, entityPrefix));
            }

            cfg.ReceiveEndpoint((entityPrefix ?? string.Empty) + "ams-responder", e =>
            {
                e.AutoDelete = true;
                e.Durable = false;
                e.Consumer(() => new AmsConsumers(Directory, log));
            });
        });
    }

    public AmsDirectory Directory { get; } = new();

    public Task StartAsync(CancellationToken cancellationToken = default) => _bus.StartAsync(cancellationToken);

    public Task StopAsync() => _bus.StopAsync();

    public async ValueTask DisposeAsync() => await _bus.StopAsync();
}
