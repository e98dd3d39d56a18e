using System.Net;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Ixdalin.VALVOZA.MAP5000.Client.Exceptions;
using Ixdalin.VALVOZA.MAP5000.Client.Extensions;
using Ixdalin.VALVOZA.MAP5000.Client.Models;

namespace Ixdalin.VALVOZA.MAP5000.Client.ApiClient;

/// <summary>
/// The API client of one panel: HTTPS with the client certificate, the panel user's credentials,
/// the server certificate pinned to the device's stored thumbprint (a different certificate is
/// refused with <see cref="ThumbprintException"/>), and at least the call-rate delay between requests.
/// </summary>
public sealed class Map5000ApiClient : IMap5000ApiClient
{
    private readonly DeviceOptions _deviceOptions;
    private readonly TimeSpan _callRateDelay;
    private readonly HttpClient _httpClient;
    private readonly IMap5000GeneratedClient _client;
    private DateTime _nextCallUtc = DateTime.MinValue;
    private string? _serverThumbprint;
    private bool _thumbprintRefused;

    public Map5000ApiClient(DeviceOptions deviceOptions, X509Certificate clientCertificate, TimeSpan callRateDelay)
    {
        _deviceOptions = deviceOptions ?? throw new ArgumentNullException(nameof(deviceOptions));
        _callRateDelay = callRateDelay;

        var handler = new HttpClientHandler
        {
            ClientCertificateOptions = ClientCertificateOption.Manual,
            ServerCertificateCustomValidationCallback = ValidateServerCertificate,
        };
        handler.ClientCertificates.Add(clientCertificate);

        _httpClient = new HttpClient(handler)
        {
            BaseAddress = new Uri($"https://{deviceOptions.IPV4}:{deviceOptions.Port}/"),
            Timeout = Timeout.InfiniteTimeSpan,
        };
        _httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(
            "Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes($"{deviceOptions.User}:{deviceOptions.Password}")));
        _client = new Map5000GeneratedClient(_httpClient);
    }

    public Task<string> GetCertificateThumbprintAsync(DeviceOptions deviceOptions, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(deviceOptions);
        return CallAsync(token => _client.GetCertificateThumbprintAsync(deviceOptions.IPV4, deviceOptions.Port, deviceOptions.Timeout, token), null, cancellationToken);
    }

    public async Task<Desc> GetDeviceDescriptionAsync(DeviceOptions deviceOptions, CancellationToken cancellationToken)
    {
        var description = await CallAsync(_client.GetdescAsync, null, cancellationToken).ConfigureAwait(false);
        // The description carries the certificate the panel showed on this connection.
        description.Thumbprint = _serverThumbprint;
        return description;
    }

    public async Task<IReadOnlyList<string>> GetAllDeviceUserIdsAsync(CancellationToken cancellationToken)
    {
        var users = await CallAsync(token => _client.GetUsermodellistAsync(Property.Id, token), null, cancellationToken).ConfigureAwait(false);
        return (users?.List ?? new List<List24>()).Select(user => user.Id).ToList().AsReadOnly();
    }

    public Task<SynchronizationIDs> GetSyncStatusAsync(CancellationToken cancellationToken, TimeSpan? timeout = null)
    {
        return CallAsync(_client.GetSyncstatusAsync, timeout, cancellationToken);
    }

    public Task<UserModelSyncID> CreateUserAsync(UserModelPost userModelPost, CancellationToken cancellationToken)
    {
        return PostUserAsync(userModelPost, "CREATE", cancellationToken);
    }

    public Task<UserModelSyncID> UpdateUserAsync(UserModelPost userModelPost, CancellationToken cancellationToken)
    {
        return PostUserAsync(userModelPost, "UPDATE", cancellationToken);
    }

    public Task<UserModelSyncID> DeleteUserAsync(UserModelPost userModelPost, CancellationToken cancellationToken)
    {
        return PostUserAsync(userModelPost, "DELETE", cancellationToken);
    }

    public Task<UserModelList> GetAllDeviceUsersFromUserModelListAsync(CancellationToken cancellationToken, TimeSpan? timeout = null)
    {
        return CallAsync(token => _client.GetUsermodellistAsync(null, token), timeout, cancellationToken);
    }

    public Task<UserModelList> GetAllDeviceUsersChangesFromUserModelListAsync(long syncId, CancellationToken cancellationToken, TimeSpan? timeout = null)
    {
        return CallAsync(token => _client.PostUsermodellistAsync(new UserModellistPost { UserModelSyncID = syncId }, token), timeout, cancellationToken);
    }

    public Task<UserModel> GetDeviceUserAsync(string loginID, CancellationToken cancellationToken)
    {
        return CallAsync(token => _client.GetUsermodelByIdAsync(loginID, token), null, cancellationToken);
    }

    public Task<AccessModelList> GetAllAccessProfilesAsync(CancellationToken cancellationToken)
    {
        return CallAsync(_client.GetAccessmodellistAsync, null, cancellationToken);
    }

    public Task<SmartkeyModelList> GetAllSmartKeyProfilesAsync(CancellationToken cancellationToken)
    {
        return CallAsync(_client.GetSmartkeymodellistAsync, null, cancellationToken);
    }

    public Task<Mumusergroup_mixarray> GetAllMultiDeviceUserRangesAsync(CancellationToken cancellationToken)
    {
        return CallAsync(_client.GetmumusergroupAsync, null, cancellationToken);
    }

    public Task UpdateMultiDeviceUserRangesAsync(Mumusergroup_mixarray ranges, CancellationToken cancellationToken)
    {
        return CallAsync(async token => { await _client.PostmumusergroupAsync(ranges, token).ConfigureAwait(false); return true; }, null, cancellationToken);
    }

    public Task SetDateTimeAsync(Time_in time, CancellationToken cancellationToken)
    {
        return CallAsync(async token => { await _client.SetTimeAsync(time, token).ConfigureAwait(false); return true; }, null, cancellationToken);
    }

    public void Dispose()
    {
        _httpClient.Dispose();
    }

    private Task<UserModelSyncID> PostUserAsync(UserModelPost userModelPost, string command, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(userModelPost);
        userModelPost.Cmd ??= command;
        return CallAsync(token => _client.PostUsermodelAsync(userModelPost, token), null, cancellationToken);
    }

    private bool ValidateServerCertificate(HttpRequestMessage request, X509Certificate2? certificate, X509Chain? chain, SslPolicyErrors errors)
    {
        if (certificate is null)
        {
            return false;
        }

        _serverThumbprint = certificate.Thumbprint;
        // The panels use their own certificates: trust comes from the stored thumbprint, not a chain.
        _thumbprintRefused = !string.IsNullOrEmpty(_deviceOptions.Thumbprint) && !certificate.Thumbprint.IsSameThumbprint(_deviceOptions.Thumbprint);
        return !_thumbprintRefused;
    }

    private async Task<TResult> CallAsync<TResult>(Func<CancellationToken, Task<TResult>> call, TimeSpan? timeout, CancellationToken cancellationToken)
    {
        var wait = _nextCallUtc - DateTime.UtcNow;
        if (wait > TimeSpan.Zero)
        {
            await Task.Delay(wait, cancellationToken).ConfigureAwait(false);
        }

        using var timeoutSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
        timeoutSource.CancelAfter(timeout ?? _deviceOptions.Timeout);
        _thumbprintRefused = false;
        try
        {
            return await call(timeoutSource.Token).ConfigureAwait(false);
        }
        catch (HttpRequestException exception) when (_thumbprintRefused)
        {
            throw new ThumbprintException(
                $"The certificate of device {_deviceOptions.IPV4}:{_deviceOptions.Port} ({_serverThumbprint}) does not match the stored thumbprint.", _deviceOptions.DeviceId);
        }
        finally
        {
            _nextCallUtc = DateTime.UtcNow + _callRateDelay;
        }
    }
}
