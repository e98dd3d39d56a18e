using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Ixdalin.VALVOZA.Common.Services;
using Ixdalin.VALVOZA.MAP5000.Client.Configurations;
using Ixdalin.VALVOZA.MAP5000.Client.Extensions;
using Ixdalin.VALVOZA.MAP5000.Client.Models;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Ixdalin.VALVOZA.MAP5000.Client.ApiClient;

/// <summary>
/// Keeps one cached connection per device key and runs every panel call while holding that
/// connection's lock.
/// </summary>
public sealed class Map5000ClientManager : IMap5000ClientManager
{
  // Constants
  private static readonly TimeSpan _cacheDuration = TimeSpan.FromHours (3);

  // Fields would be protected as default but we use "private readonly" consistently in classes without inheritance
  private readonly System.Security.Cryptography.X509Certificates.X509Certificate _clientCertificate;
  private readonly IMemoryCache _cache;
  private readonly IOptionsSnapshot<PanelOptions> _options;
  private readonly ILogger<Map5000ClientManager> _logger;
  private readonly ILock _lock;
  private readonly ConcurrentDictionary<object, ClientConnection> _heldConnections = new();

  public Map5000ClientManager(ILogger<Map5000ClientManager> logger, IMemoryCache cache, IOptionsSnapshot<PanelOptions> options, ILock genericLock)
  : base()
  {
    _cache = cache ?? throw new ArgumentNullException(nameof(cache));
    _options = options ?? throw new ArgumentNullException(nameof(options));
    _logger = logger ?? throw new ArgumentNullException(nameof(logger));
    // The client certificate is loaded once per manager instance and shared by every connection
    // this instance creates.
    _clientCertificate = ClientCertificate.Load();
    _lock = genericLock ?? throw new ArgumentNullException(nameof(genericLock));
  }

  public Task<string?> GetCertificateThumbprintAsync(string ipAddress, ushort port, TimeSpan timeout, CancellationToken cancellationToken)
  {
    // Only the address, port and timeout matter for reading the thumbprint, so placeholder
    // credentials are used. The cache key comes from these options, so this call can replace a
    // connection cached for the same panel with real credentials.
    var deviceOptions = new DeviceOptions(ipAddress, port, "NA", "NA", timeout: timeout);
    return ExecuteWithLockAsync(deviceOptions, client => client.GetCertificateThumbprintAsync(deviceOptions, cancellationToken), cancellationToken);
  }

  public Task<UserModelSyncID> CreateUserAsync(DeviceOptions deviceOptions, UserModelPost userModelPost, CancellationToken cancellationToken)
  {
    return ExecuteWithLockAsync(deviceOptions, client => client.CreateUserAsync(userModelPost, cancellationToken), cancellationToken);
  }

  public Task<UserModelSyncID> DeleteUserAsync(DeviceOptions deviceOptions, UserModelPost userModelPost, CancellationToken cancellationToken)
  {
    return ExecuteWithLockAsync(deviceOptions, client => client.DeleteUserAsync(userModelPost, cancellationToken), cancellationToken);
  }

  public Task<IReadOnlyList<string>?> GetAllDeviceUserIdsAsync(DeviceOptions deviceOptions, CancellationToken cancellationToken)
  {
    return ExecuteWithLockAsync(deviceOptions, client => client.GetAllDeviceUserIdsAsync(cancellationToken), cancellationToken);
  }

  public Task<Desc?> GetDeviceDescriptionAsync(DeviceOptions deviceOptions, CancellationToken cancellationToken)
  {
    return ExecuteWithLockAsync(deviceOptions, client => client.GetDeviceDescriptionAsync(deviceOptions, cancellationToken), cancellationToken);
  }

  public Task<SynchronizationIDs> GetSyncStatusAsync(DeviceOptions deviceOptions, CancellationToken cancellationToken, TimeSpan? timeout = null)
  {
    return ExecuteWithLockAsync(deviceOptions, client => client.GetSyncStatusAsync(cancellationToken, timeout), cancellationToken);
  }

  public Task<UserModelSyncID> UpdateUserAsync(DeviceOptions deviceOptions, UserModelPost userModelPost, CancellationToken cancellationToken)
  {
    return ExecuteWithLockAsync(deviceOptions, client => client.UpdateUserAsync(userModelPost, cancellationToken), cancellationToken);
  }

  public Task<UserModelList?> GetAllDeviceUsersFromUserModelListAsync(DeviceOptions deviceOptions, CancellationToken cancellationToken, TimeSpan? timeout = null)
  {
    return ExecuteWithLockAsync(deviceOptions, client => client.GetAllDeviceUsersFromUserModelListAsync(cancellationToken, timeout), cancellationToken);
  }

  public Task<UserModelList?> GetAllDeviceUsersChangesFromUserModelListAsync(DeviceOptions deviceOptions, long syncId, CancellationToken cancellationToken, TimeSpan? timeout = null)
  {
    return ExecuteWithLockAsync(deviceOptions, client => client.GetAllDeviceUsersChangesFromUserModelListAsync(syncId, cancellationToken, timeout), cancellationToken);
  }

  public Task<UserModel?> GetDeviceUserAsync(DeviceOptions deviceOptions, string loginID, CancellationToken cancellationToken)
  {
    return ExecuteWithLockAsync(deviceOptions, client => client.GetDeviceUserAsync(loginID, cancellationToken), cancellationToken);
  }

  public Task<AccessModelList?> GetAllAccessProfilesAsync(DeviceOptions deviceOptions, CancellationToken cancellationToken)
  {
    return ExecuteWithLockAsync(deviceOptions, client => client.GetAllAccessProfilesAsync(cancellationToken), cancellationToken);
  }

  public Task<SmartkeyModelList?> GetAllSmartKeyProfilesAsync(DeviceOptions deviceOptions, CancellationToken cancellationToken)
  {
    return ExecuteWithLockAsync(deviceOptions, client => client.GetAllSmartKeyProfilesAsync(cancellationToken), cancellationToken);
  }
 
  public Task<Mumusergroup_mixarray?> GetAllMultiDeviceUserRangesAsync(DeviceOptions deviceOptions, CancellationToken cancellationToken)
  {
    return ExecuteWithLockAsync(deviceOptions, client => client.GetAllMultiDeviceUserRangesAsync(cancellationToken), cancellationToken);
  }

  public Task UpdateMultiDeviceUserRangesAsync(DeviceOptions deviceOptions, Mumusergroup_mixarray ranges, CancellationToken cancellationToken)
  {
    return ExecuteWithLockAsync(deviceOptions, client => client.UpdateMultiDeviceUserRangesAsync(ranges, cancellationToken), cancellationToken);
  }

  public Task SetDateTimeAsync(DeviceOptions deviceOptions, Time_in time, CancellationToken cancellationToken)
  {
    return ExecuteWithLockAsync(deviceOptions, client => client.SetDateTimeAsync(time, cancellationToken), cancellationToken);
  }

  public async Task LockAsync(DeviceOptions deviceOptions, CancellationToken cancellationToken)
  {
    ArgumentNullException.ThrowIfNull(deviceOptions);
    var deviceKey = deviceOptions.Key();
    // This waits on the per-panel lock of the connection currently held for the key, or of the
    // cached connection when none is held, not on the short-lived key lock. Every LockAsync must
    // be paired with exactly one Unlock for the same device key, or later calls to that panel block.
    // A cached connection made with other options is taken as it is: only a caller holding the
    // panel lock replaces it, so no running call has its connection disposed.
    while (true)
    {
      if (!_heldConnections.TryGetValue(deviceKey, out ClientConnection? clientConnection))
      {
        clientConnection = await GetClientConnectionAsync(deviceOptions, cancellationToken, replaceChanged: false).ConfigureAwait(false);
      }

      await clientConnection.PanelLock.WaitAsync(cancellationToken).ConfigureAwait(false);
      if (_heldConnections.TryAdd(deviceKey, clientConnection))
      {
        return;
      }

      clientConnection.PanelLock.Release();
    }
  }

  public void Unlock(DeviceOptions deviceOptions)
  {
    // The connection recorded by LockAsync is used here rather than GetClientConnectionAsync, so a
    // release never creates a connection.
    if (!_heldConnections.TryRemove(deviceOptions.Key(), out ClientConnection? clientConnection))
    {
      return;
    }

    // This releases the connection that was locked, even if the cache entry was replaced or has
    // expired since then.
    clientConnection.PanelLock.Release();
  }

  #region Private methods
  private async Task ExecuteWithLockAsync(DeviceOptions deviceOptions, Func<IMap5000ApiClient, Task> func, CancellationToken cancellationToken)
  {
    ArgumentNullException.ThrowIfNull(deviceOptions);
    ArgumentNullException.ThrowIfNull(func);

    // The panel lock is taken before the client is fetched, so the fetch also runs inside the
    // lock. The finally block releases it even when the call or the fetch throws.
    await LockAsync(deviceOptions, cancellationToken).ConfigureAwait(false);
    try
    {
      var client = await GetApiClientAsync(deviceOptions, cancellationToken).ConfigureAwait(false);
      await func(client).ConfigureAwait(false);
    }
    finally
    {
      Unlock(deviceOptions);
    }
  }

  private async Task<TResult> ExecuteWithLockAsync<TResult>(DeviceOptions deviceOptions, Func<IMap5000ApiClient, Task<TResult>> func, CancellationToken cancellationToken)
  {
    ArgumentNullException.ThrowIfNull(deviceOptions);
    ArgumentNullException.ThrowIfNull(func);

    // This is the same ordering as the overload without a result: lock, fetch the client, run, and
    // always unlock.
    await LockAsync(deviceOptions, cancellationToken).ConfigureAwait(false);
    try
    {
      var client = await GetApiClientAsync(deviceOptions, cancellationToken).ConfigureAwait(false);
      return await func(client).ConfigureAwait(false);
    }
    finally
    {
      Unlock(deviceOptions);
    }
  }

  private ClientConnection CreateClientCacheRepresentation(DeviceOptions deviceOptions, ClientConnection? clientConnection)
  {
    // The previous connection is disposed before its replacement is cached. Only the caller holding
    // the panel lock replaces a connection, so no other call is using it; its lock stays usable.
    clientConnection?.Dispose();

    // Timeout.Seconds is the seconds component only, so a timeout of 90 seconds is logged as 30.
    _logger.LogDebug("Creating HTTP Client for device with IP {IP}:{Port} and {Timeout} seconds timeout.", deviceOptions.IPV4, deviceOptions.Port, deviceOptions.Timeout.Seconds);

    // A negative CallRateDelayInMs is clamped to zero, so -50 becomes no delay. The value is read
    // from the options snapshot each time a connection is created.
    return ClientConnection.Create(deviceOptions, _clientCertificate, TimeSpan.FromMilliseconds(Math.Max(0, _options.Value.CallRateDelayInMs)));
  }

  private async Task<IMap5000ApiClient> GetApiClientAsync(DeviceOptions deviceOptions, CancellationToken cancellationToken = default)
  {
    var clientConnection = await GetClientConnectionAsync(deviceOptions, cancellationToken).ConfigureAwait(false);
    return await clientConnection.GetClientAsync(cancellationToken).ConfigureAwait(false);
  }

  private async Task<ClientConnection> GetClientConnectionAsync(DeviceOptions deviceOptions, CancellationToken cancellationToken, bool replaceChanged = true)
  {
    ArgumentNullException.ThrowIfNull(deviceOptions);

    var deviceKey = deviceOptions.Key();

    // Lock to ensure the devices-specific thread-safety
    await _lock.LockAsync(deviceKey, cancellationToken).ConfigureAwait(false);

    try
    {
      _ = _cache.TryGetValue(deviceKey, out ClientConnection? connection);

      // The connection is rebuilt when none is cached or, unless replaceChanged is false, when the
      // options passed in differ from the ones it was created with. Callers using the same key with
      // different settings replace each other's connection.
      if (connection is null || (replaceChanged && connection.ConnectionDataChanged(deviceOptions)))
      {
        var newConnection = CreateClientCacheRepresentation(deviceOptions, connection);
        // The entry expires three hours after it is set, not after last use. A busy panel still
        // gets a new connection once the entry has expired.
        _ = _cache.Set(deviceKey, newConnection, _cacheDuration);
        connection = newConnection;
      }

      return connection ?? throw new ArgumentNullException("Error obtaining client for panel with IP: " + deviceKey);
    }
    finally
    {
      _lock.Release(deviceKey);
    }
  }
  #endregion
}
