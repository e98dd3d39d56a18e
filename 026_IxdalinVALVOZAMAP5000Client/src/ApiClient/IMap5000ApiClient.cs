using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Ixdalin.VALVOZA.MAP5000.Client.Models;

namespace Ixdalin.VALVOZA.MAP5000.Client.ApiClient;

/// <summary>
/// Interface to represent the Api Client to connect to the 5000 series MAP device.
/// </summary>
public interface IMap5000ApiClient : IDisposable
{
    /// <summary>
    /// Gets the certificate thumbprint of the device.
    /// </summary>
    /// <param name="deviceOptions">The Device Options.</param>
    /// <param name="cancellationToken">Cancellation Token.</param>
    /// <returns>Certificate thumbprint of the device.</returns>
    Task<string> GetCertificateThumbprintAsync(DeviceOptions deviceOptions, CancellationToken cancellationToken);

    /// <summary>
    /// Gets the device description.
    /// </summary>
    /// <param name="deviceOptions">The Device Options.</param>
    /// <param name="cancellationToken">Cancellation Token.</param>
    /// <returns>Device description of the device.</returns>
    Task<Desc> GetDeviceDescriptionAsync(DeviceOptions deviceOptions, CancellationToken cancellationToken);

    /// <summary>
    /// Gets IDs of all physical People that have an account on the MAP.
    /// </summary>
    /// <param name="cancellationToken">Cancellation Token.</param>
    /// <returns>IDs of all People.</returns>
    Task<IReadOnlyList<string>> GetAllDeviceUserIdsAsync(CancellationToken cancellationToken);

    /// <summary>
    /// Gets all synchronization status like users, profiles, partitions and app settings.
    /// </summary>
    /// <param name="cancellationToken">Cancellation Token.</param>
    /// <param name="timeout">If you know that you need some more time to get the response.</param>
    /// <returns>SynchronizationIDs.</returns>
    Task<SynchronizationIDs> GetSyncStatusAsync(CancellationToken cancellationToken, TimeSpan? timeout = null);

    /// <summary>
    /// Creates a device user.
    /// </summary>
    /// <param name="userModelPost">The object containing the needed setting for the creation.</param>
    /// <param name="cancellationToken">Cancellation Token.</param>
    /// <returns>The response of the creation operation.</returns>
    Task<UserModelSyncID> CreateUserAsync(UserModelPost userModelPost, CancellationToken cancellationToken);

    /// <summary>
    /// Update a device user.
    /// </summary>
    /// <param name="userModelPost">The object containing the needed setting for the update.</param>
    /// <param name="cancellationToken">Cancellation Token.</param>
    /// <returns>The response of the update operation.</returns>
    Task<UserModelSyncID> UpdateUserAsync(UserModelPost userModelPost, CancellationToken cancellationToken);

    /// <summary>
    /// Deletes a device user.
    /// </summary>
    /// <param name="userModelPost">The object containing the needed setting for the deletion.</param>
    /// <param name="cancellationToken">Cancellation Token.</param>
    /// <returns>The response of the deletion operation.</returns>
    Task<UserModelSyncID> DeleteUserAsync(UserModelPost userModelPost, CancellationToken cancellationToken);

    /// <summary>
    /// Gets all physical people that have an account on the MAP.
    /// </summary>
    /// <param name="cancellationToken">Cancellation Token.</param>
    /// <param name="timeout">If you know that you need some more time to get the response.</param>
    /// <returns>All users.</returns>
    Task<UserModelList> GetAllDeviceUsersFromUserModelListAsync(CancellationToken cancellationToken, TimeSpan? timeout = null);

    /// <summary>
    /// Gets all changed physical people that have an account on the MAP.
    /// </summary>
    /// <param name="syncId">The SyncId since which the changes are requested.</param>
    /// <param name="cancellationToken">Cancellation Token.</param>
    /// <param name="timeout">If you know that you need some more time to get the response.</param>
    /// <returns>The users.</returns>
    Task<UserModelList> GetAllDeviceUsersChangesFromUserModelListAsync(long syncId, CancellationToken cancellationToken, TimeSpan? timeout = null);

    /// <summary>
    /// Gets a device user.
    /// </summary>
    /// <param name="loginID">The LogInId of the account you want to get back.</param>
    /// <param name="cancellationToken">Cancellation Token.</param>
    /// <returns>The desired user.</returns>
    Task<UserModel> GetDeviceUserAsync(string loginID, CancellationToken cancellationToken);

    /// <summary>
    /// Gets all access profiles.
    /// </summary>
    /// <param name="cancellationToken">Cancellation Token.</param>
    /// <returns>All access profiles.</returns>
    Task<AccessModelList> GetAllAccessProfilesAsync(CancellationToken cancellationToken);

    /// <summary>
    /// Gets all smart key profiles.
    /// </summary>
    /// <param name="cancellationToken">Cancellation Token.</param>
    /// <returns>All smart key profiles.</returns>
    Task<SmartkeyModelList> GetAllSmartKeyProfilesAsync(CancellationToken cancellationToken);

    /// <summary>
    /// Gets all multi device user range profiles.
    /// </summary>
    /// <param name="cancellationToken">Cancellation Token.</param>
    /// <returns>All multi device user range profiles.</returns>
    Task<Mumusergroup_mixarray> GetAllMultiDeviceUserRangesAsync(CancellationToken cancellationToken);

    /// <summary>
    /// Updates all multi device user range profiles.
    /// </summary>
    /// <param name="ranges">The new ranges.</param>
    /// <param name="cancellationToken">Cancellation Token.</param>
    Task UpdateMultiDeviceUserRangesAsync(Mumusergroup_mixarray ranges, CancellationToken cancellationToken);

    /// <summary>
    /// Updates the date and the time.
    /// </summary>
    /// <param name="time">The new time.</param>
    /// <param name="cancellationToken">Cancellation Token.</param>
    Task SetDateTimeAsync(Time_in time, CancellationToken cancellationToken);
}
