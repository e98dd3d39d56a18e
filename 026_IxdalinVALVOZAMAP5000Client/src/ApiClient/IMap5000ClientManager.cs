using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Ixdalin.VALVOZA.MAP5000.Client.Models;

namespace Ixdalin.VALVOZA.MAP5000.Client.ApiClient;

/// <summary>
/// Interface to represent the ClientManager to communicate with the 5000 series MAP device.
/// </summary>
public interface IMap5000ClientManager
{
    /// <summary>
    /// Allow only one request at the same time.
    /// </summary>
    /// <param name="deviceOptions">The Device Options.</param>
    /// <param name="cancellationToken">Cancellation Token.</param>
    Task LockAsync(DeviceOptions deviceOptions, CancellationToken cancellationToken);

    /// <summary>
    /// Allow multiple requests at the same time.
    /// </summary>
    /// <param name="deviceOptions">The Device Options.</param>
    void Unlock(DeviceOptions deviceOptions);

    /// <summary>
    /// Gets the certificate thumbprint of the device.
    /// </summary>
    /// <param name="ipAddress">The device ip address.</param>
    /// <param name="port">The device port number.</param>
    /// <param name="timeout">The timeout.</param>
    /// <param name="cancellationToken">Cancellation Token.</param>
    /// <returns>Certificate thumbprint of the device.</returns>
    Task<string> GetCertificateThumbprintAsync(string ipAddress, ushort port, TimeSpan timeout, CancellationToken cancellationToken);

    /// <summary>
    /// Gets the device description.
    /// </summary>
    /// <param name="deviceOptions">The Device Options.</param>
    /// <param name="cancellationToken">Cancellation Token.</param>
    /// <returns>Device description of the device.</returns>
    Task<Desc> GetDeviceDescriptionAsync(DeviceOptions deviceOptions, CancellationToken cancellationToken);

    /// <summary>
    /// Gets IDs of all Users.
    /// </summary>
    /// <param name="deviceOptions">The Device Options.</param>
    /// <param name="cancellationToken">Cancellation Token.</param>
    /// <returns>Collection of all User IDs.</returns>
    Task<IReadOnlyList<string>> GetAllDeviceUserIdsAsync(DeviceOptions deviceOptions, CancellationToken cancellationToken);

    /// <summary>
    /// Gets all synchronization status like users, profiles, partitions and app settings.
    /// </summary>
    /// <param name="deviceOptions">The Device Options.</param>
    /// <param name="cancellationToken">Cancellation Token.</param>
    /// <param name="timeout">If you know that you need some more time to get the response.</param>
    /// <returns>SynchronizationIDs.</returns>
    Task<SynchronizationIDs> GetSyncStatusAsync(DeviceOptions deviceOptions, CancellationToken cancellationToken, TimeSpan? timeout = null);

    /// <summary>
    /// Creates a new user with the passed settings.
    /// </summary>
    /// <param name="deviceOptions">The target device.</param>
    /// <param name="userModelPost">The new user.</param>
    /// <param name="cancellationToken">Cancellation Token.</param>
    /// <returns>UserModelSyncID.</returns>
    Task<UserModelSyncID> CreateUserAsync(DeviceOptions deviceOptions, UserModelPost userModelPost, CancellationToken cancellationToken);

    /// <summary>
    /// Change the user with the passed settings.
    /// </summary>
    /// <param name="deviceOptions">The target device.</param>
    /// <param name="userModelPost">The new settings of the user.</param>
    /// <param name="cancellationToken">Cancellation Token.</param>
    /// <returns>UserModelSyncID.</returns>
    Task<UserModelSyncID> UpdateUserAsync(DeviceOptions deviceOptions, UserModelPost userModelPost, CancellationToken cancellationToken);

    /// <summary>
    /// Deletes the desired user.
    /// </summary>
    /// <param name="deviceOptions">The target device.</param>
    /// <param name="userModelPost">The user you want to delete.</param>
    /// <param name="cancellationToken">Cancellation Token.</param>
    /// <returns>UserModelSyncID.</returns>
    Task<UserModelSyncID> DeleteUserAsync(DeviceOptions deviceOptions, UserModelPost userModelPost, CancellationToken cancellationToken);

    /// <summary>
    /// Gets all user accounts.
    /// </summary>
    /// <param name="deviceOptions">The Device Options.</param>
    /// <param name="cancellationToken">Cancellation Token.</param>
    /// <param name="timeout">If you know that you need some more time to get the response.</param>
    /// <returns>All users.</returns>
    Task<UserModelList> GetAllDeviceUsersFromUserModelListAsync(DeviceOptions deviceOptions, CancellationToken cancellationToken, TimeSpan? timeout = null);

    /// <summary>
    /// Get changes in user accounts since the given SyncId.
    /// </summary>
    /// <param name="deviceOptions">The Device Options.</param>
    /// <param name="syncId">Timestamp of last accessed user list, -1 at cold boot.</param>
    /// <param name="cancellationToken">Cancellation Token.</param>
    /// <param name="timeout">If you know that you need some more time to get the response.</param>
    /// <returns>The changed users.</returns>
    Task<UserModelList> GetAllDeviceUsersChangesFromUserModelListAsync(DeviceOptions deviceOptions, long syncId, CancellationToken cancellationToken, TimeSpan? timeout = null);

    /// <summary>
    /// Gets the information of the desired user.
    /// </summary>
    /// <param name="deviceOptions">The Device Options.</param>
    /// <param name="loginID">The LoginId of the user you want to get back.</param>
    /// <param name="cancellationToken">Cancellation Token.</param>
    /// <returns>The desired user.</returns>
    Task<UserModel> GetDeviceUserAsync(DeviceOptions deviceOptions, string loginID, CancellationToken cancellationToken);

    /// <summary>
    /// Gets all access profiles.
    /// </summary>
    /// <param name="deviceOptions">The Device Options.</param>
    /// <param name="cancellationToken">Cancellation Token.</param>
    /// <returns>All access profiles.</returns>
    Task<AccessModelList> GetAllAccessProfilesAsync(DeviceOptions deviceOptions, CancellationToken cancellationToken);

    /// <summary>
    /// Gets all smart key profiles.
    /// </summary>
    /// <param name="deviceOptions">The Device Options.</param>
    /// <param name="cancellationToken">Cancellation Token.</param>
    /// <returns>All smart key profiles.</returns>
    Task<SmartkeyModelList> GetAllSmartKeyProfilesAsync(DeviceOptions deviceOptions, CancellationToken cancellationToken);

    /// <summary>
    /// Gets all multi device user range profiles.
    /// </summary>
    /// <param name="deviceOptions">The Device Options.</param>
    /// <param name="cancellationToken">Cancellation Token.</param>
    /// <returns>All multi device user range profiles.</returns>
    Task<Mumusergroup_mixarray> GetAllMultiDeviceUserRangesAsync(DeviceOptions deviceOptions, CancellationToken cancellationToken);

    /// <summary>
    /// Updates all multi device user range profiles.
    /// </summary>
    /// <param name="deviceOptions">The Device Options.</param>
    /// <param name="ranges">The new ranges.</param>
    /// <param name="cancellationToken">Cancellation Token.</param>
    Task UpdateMultiDeviceUserRangesAsync(DeviceOptions deviceOptions, Mumusergroup_mixarray ranges, CancellationToken cancellationToken);

    /// <summary>
    /// Updates the date and the time.
    /// </summary>
    /// <param name="deviceOptions">The Device Options.</param>
    /// <param name="time">The new time.</param>
    /// <param name="cancellationToken">Cancellation Token.</param>
    Task SetDateTimeAsync(DeviceOptions deviceOptions, Time_in time, CancellationToken cancellationToken);
}
