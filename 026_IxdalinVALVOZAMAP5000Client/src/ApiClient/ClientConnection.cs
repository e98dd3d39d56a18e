using System.Security.Cryptography.X509Certificates;
using Ixdalin.VALVOZA.MAP5000.Client.Models;

namespace Ixdalin.VALVOZA.MAP5000.Client.ApiClient;

/// <summary>
/// One cached connection to a panel: the API client built for the options it was created with and
/// the lock that lets one request at a time through to the panel.
/// </summary>
public sealed class ClientConnection : IDisposable
{
    private readonly DeviceOptions _deviceOptions;
    private readonly Map5000ApiClient _client;

    private ClientConnection(DeviceOptions deviceOptions, Map5000ApiClient client)
    {
        _deviceOptions = deviceOptions;
        _client = client;
    }

    public SemaphoreSlim PanelLock { get; } = new SemaphoreSlim(1, 1);

    public static ClientConnection Create(DeviceOptions deviceOptions, X509Certificate clientCertificate, TimeSpan callRateDelay)
    {
        ArgumentNullException.ThrowIfNull(deviceOptions);
        return new ClientConnection(deviceOptions, new Map5000ApiClient(deviceOptions, clientCertificate, callRateDelay));
    }

    public Task<IMap5000ApiClient> GetClientAsync(CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        return Task.FromResult<IMap5000ApiClient>(_client);
    }

    /// <summary>True when the options differ from those this connection was made with.</summary>
    public bool ConnectionDataChanged(DeviceOptions deviceOptions) => deviceOptions != _deviceOptions;

    public void Dispose()
    {
        _client.Dispose();
    }
}
