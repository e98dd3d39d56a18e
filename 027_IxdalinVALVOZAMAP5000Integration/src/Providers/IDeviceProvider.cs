using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.Models;
using Ixdalin.VALVOZA.MAP5000.Integration.Models.Devices;
using Ixdalin.VALVOZA.MAP5000.Integration.Models.Maps;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Ixdalin.VALVOZA.MAP5000.Integration.Providers;

/// <summary>
/// Interface for DeviceProvider.
/// </summary>
public interface IDeviceProvider
{
    /// <summary>
    /// Gets the certificate thumbprint asynchronously.
    /// </summary>
    /// <param name="ipAddress">The IP address of the device.</param>
    /// <param name="port">The port of the device.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task representing the asynchronous operation with a string value of the requested certificate thumbprint.</returns>
    /// <exception cref="DeviceConnectionEstablishException">Thrown when the device connection could not be established.</exception>
    /// <exception cref="DeviceUnreachableException">Thrown when the device is unreachable.</exception>
    /// <exception cref="OperationCanceledException">Thrown when cancellation is requested.</exception>
    /// <exception cref="ObjectDisposedException">Thrown when attempting to get the certificate thumbprint of a disposed resource.</exception>
    Task<string> GetCertificateThumbprintAsync(string ipAddress, ushort port, CancellationToken cancellationToken);

    /// <summary>
    /// Gets device information asynchronously.
    /// </summary>
    /// <param name="getDeviceInformationModel">The model containing device information parameters.</param>
    /// <param name="cancellationToken">Cancellation token to cancel the operation.</param>
    /// <returns>A task representing the asynchronous operation with a <see cref="DeviceInfo"/> value of the retrieved device information.</returns>
    /// <exception cref="DeviceConnectionEstablishException">Thrown when the device connection could not be established.</exception>
    /// <exception cref="DeviceUnreachableException">Thrown when the device is unreachable.</exception>
    /// <exception cref="OperationCanceledException">Thrown when cancellation is requested.</exception>
    /// <exception cref="ObjectDisposedException">Thrown when attempting to get the device information of a disposed resource.</exception>
    Task<DeviceInfo> GetDeviceInformationAsync(GetDeviceInformationModel getDeviceInformationModel, CancellationToken cancellationToken);

    /// <summary>
    /// Asynchronously retrieves all user identifiers associated with the specified device.
    /// </summary>
    /// <param name="device">The <see cref="Device"/> containing connection and authentication information in order to create <see cref="DeviceOptions"/>.</param>
    /// <param name="cancellationToken">Token to cancel the operation.</param>
    /// <returns>Task representing the asynchronous operation with a <see cref="IReadOnlyList{}"/> of user identifiers associated with the device.</returns>
    /// <exception cref="DeviceConnectionEstablishException">Thrown when the device connection could not be established.</exception>
    /// <exception cref="DeviceUnreachableException">Thrown when the device is unreachable.</exception>
    /// <exception cref="ArgumentException">Thrown when the provided device is either null or invalid.</exception>
    /// <exception cref="OperationCanceledException">Thrown when cancellation is requested.</exception>
    /// <exception cref="ObjectDisposedException">Thrown when attempting to get device user ids of a disposed resource.</exception>
    Task<IReadOnlyList<string>> GetAllDeviceUserIdsAsync(Device device, CancellationToken cancellationToken);

    /// <summary>
    /// Asynchronously retrieves the synchronization status of the specified device.
    /// </summary>
    /// <param name="device">The <see cref="Device"/> containing connection and authentication information in order to create <see cref="DeviceOptions"/>.</param>
    /// <param name="cancellationToken">Token to cancel the operation.</param>
    /// <param name="timeout">The timeout for reading data.</param>
    /// <returns>Task representing the asynchronous operation with a <see cref="MapSynchronizationIDsModel"/> object containing the synchronization status information.</returns>
    /// <exception cref="DeviceConnectionEstablishException">Thrown when the device connection could not be established.</exception>
    /// <exception cref="DeviceUnreachableException">Thrown when the device is unreachable.</exception>
    /// <exception cref="ArgumentException">Thrown when the provided device is either null or invalid.</exception>
    /// <exception cref="OperationCanceledException">Thrown when cancellation is requested.</exception>
    /// <exception cref="ObjectDisposedException">Thrown when attempting to get synchronization status of a disposed resource.</exception>
    Task<MapSynchronizationIDsModel> GetSyncStatusAsync(Device device, CancellationToken cancellationToken, TimeSpan? timeout = default);

    /// <summary>
    /// Asynchronously creates a new user on the specified device.
    /// </summary>
    /// <param name="device">The <see cref="Device"/> containing connection and authentication information in order to create <see cref="DeviceOptions"/>.</param>
    /// <param name="createUserModel">Map user options.</param>
    /// <param name="cancellationToken">Cancellation token to cancel the operation.</param>
    /// <returns>A task representing the asynchronous operation with a value of the <see cref="MapUserModelSyncIDModel"/> of the created user.</returns>
    /// <exception cref="DeviceConnectionEstablishException">Thrown when the device connection could not be established.</exception>
    /// <exception cref="DeviceUnreachableException">Thrown when the device is unreachable.</exception>
    /// <exception cref="ArgumentException">Thrown when the <paramref name="device"/>, <paramref name="createUserModel"/> or <paramref name="cancellationToken"/> are invalid.</exception>
    /// <exception cref="OperationCanceledException">Thrown when cancellation is requested.</exception>
    Task<MapUserModelSyncIDModel> CreateUserAsync(Device device, MapUserModelPost createUserModel, CancellationToken cancellationToken);

    /// <summary>
    /// Asynchronously updates a user on the specified device.
    /// </summary>
    /// <param name="device">The <see cref="Device"/> containing connection and authentication information in order to create <see cref="DeviceOptions"/>.</param>
    /// <param name="updateUserModel">Map user options.</param>
    /// <param name="cancellationToken">Cancellation token to cancel the operation.</param>
    /// <returns>A task representing the asynchronous operation with a value of the <see cref="MapUserModelSyncIDModel"/> of the updated user.</returns>
    /// <exception cref="DeviceConnectionEstablishException">Thrown when the device connection could not be established.</exception>
    /// <exception cref="DeviceUnreachableException">Thrown when the device is unreachable.</exception>
    /// <exception cref="ArgumentException">Thrown when the <paramref name="device"/>, <paramref name="updateUserModel"/> or <paramref name="cancellationToken"/> are invalid.</exception>
    /// <exception cref="OperationCanceledException">Thrown when cancellation is requested.</exception>
    Task<MapUserModelSyncIDModel> UpdateUserAsync(Device device, MapUserModelPost updateUserModel, CancellationToken cancellationToken);

    /// <summary>
    /// Asynchronously deletes a user on the specified device.
    /// </summary>
    /// <param name="device">The <see cref="Device"/> containing connection and authentication information in order to create <see cref="DeviceOptions"/>.</param>
    /// <param name="deleteUserModel">Model containing values for the user to be deleted.</param>
    /// <param name="cancellationToken">Cancellation token to cancel the operation.</param>
    /// <returns>A task representing the asynchronous operation with a value of the <see cref="MapUserModelSyncIDModel"/> of the deleted user.</returns>
    /// <exception cref="DeviceConnectionEstablishException">Thrown when the device connection could not be established.</exception>
    /// <exception cref="DeviceUnreachableException">Thrown when the device is unreachable.</exception>
    /// <exception cref="ArgumentException">Thrown when the <paramref name="device"/>, <paramref name="cancellationToken"/> are invalid.</exception>
    /// <exception cref="ArgumentNullException">Thrown when the <paramref name="deleteUserModel"/> is null.</exception>
    /// <exception cref="OperationCanceledException">Thrown when cancellation is requested.</exception>
    Task<MapUserModelSyncIDModel> DeleteUserAsync(Device device, MapDeleteUserModel deleteUserModel, CancellationToken cancellationToken);

    /// <summary>
    /// Asynchronously retrieves all users associated with the specified device.
    /// </summary>
    /// <param name="device">The <see cref="Device"/> containing connection and authentication information in order to create <see cref="DeviceOptions"/>.</param>
    /// <param name="timeout">The timeout for the operation.</param>
    /// <param name="cancellationToken">Cancellation token to cancel the operation.</param>
    /// <returns>Task representing the asynchronous operation with a <see cref="MapUserModelList"/> of users associated with the device.</returns>
    /// <exception cref="DeviceConnectionEstablishException">Thrown when the device connection could not be established.</exception>
    /// <exception cref="DeviceUnreachableException">Thrown when the device is unreachable.</exception>
    /// <exception cref="ArgumentException">Thrown when the provided device is either null or invalid.</exception>
    /// <exception cref="OperationCanceledException">Thrown when cancellation is requested.</exception>
    /// <exception cref="ObjectDisposedException">Thrown when attempting to get device users of a disposed resource.</exception>
    Task<MapUserModelList> GetAllDeviceUsersFromUserModelListAsync(Device device, TimeSpan? timeout, CancellationToken cancellationToken);

    /// <summary>
    /// Retrieves the changes in device users from the user model list asynchronously.
    /// </summary>
    /// <param name="device">The <see cref="Device"/> containing connection and authentication information in order to create <see cref="DeviceOptions"/>.</param>
    /// <param name="syncId">The sync ID used to filter changes on the device user model list.</param>
    /// <param name="timeout">The timeout for the operation.</param>
    /// <param name="cancellationToken">Cancellation token to cancel the operation.</param>
    /// <returns>A task representing the asynchronous operation with a value of the changes in device users from the user model list.</returns>
    /// <exception cref="DeviceConnectionEstablishException">Thrown when the device connection could not be established.</exception>
    /// <exception cref="DeviceUnreachableException">Thrown when the device is unreachable.</exception>
    /// <exception cref="ArgumentException">Thrown when the provided device is either null or invalid.</exception>
    /// <exception cref="OperationCanceledException">Thrown when cancellation is requested.</exception>
    /// <exception cref="ObjectDisposedException">Thrown when attempting to get device users changes of a disposed resource.</exception>
    Task<MapUserModelList> GetAllDeviceUsersChangesFromUserModelListAsync(Device device, long syncId, TimeSpan timeout, CancellationToken cancellationToken);

    /// <summary>
    /// Asynchronously retrieves information about a device user based on the specified login ID.
    /// </summary>
    /// <param name="device">The <see cref="Device"/> containing connection and authentication information in order to create <see cref="DeviceOptions"/>.</param>
    /// <param name="loginID">The login ID of the user to retrieve information for.</param>
    /// <param name="cancellationToken">Token to cancel the operation.</param>
    /// <returns>Task representing the asynchronous operation with a <see cref="MapUserModelListModel"/> containing information about the device user.</returns>
    /// <exception cref="DeviceConnectionEstablishException">Thrown when the device connection could not be established.</exception>
    /// <exception cref="DeviceUnreachableException">Thrown when the device is unreachable.</exception>
    /// <exception cref="ArgumentException">Thrown when the provided device is either null or invalid.</exception>
    /// <exception cref="OperationCanceledException">Thrown when cancellation is requested.</exception>
    /// <exception cref="ObjectDisposedException">Thrown when attempting to get device user of a disposed resource.</exception>
    Task<MapUserModelListModel> GetDeviceUserAsync(Device device, string loginID, CancellationToken cancellationToken);

    /// <summary>
    /// Asynchronously retrieves a list of access profiles associated with the specified device.
    /// </summary>
    /// <param name="device">The <see cref="Device"/> containing connection and authentication information in order to create <see cref="DeviceOptions"/>.</param>
    /// <param name="cancellationToken">Token to cancel the operation.</param>
    /// <returns>Task representing the asynchronous operation with a <see cref="MapAccessModelList"/> of access profiles associated with the device.</returns>
    /// <exception cref="DeviceConnectionEstablishException">Thrown when the device connection could not be established.</exception>
    /// <exception cref="DeviceUnreachableException">Thrown when the device is unreachable.</exception>
    /// <exception cref="ArgumentException">Thrown when the provided device is either null or invalid.</exception>
    /// <exception cref="OperationCanceledException">Thrown when cancellation is requested.</exception>
    /// <exception cref="ObjectDisposedException">Thrown when attempting to get device access profiles of a disposed resource.</exception>
    Task<MapAccessModelList> GetAllAccessProfilesAsync(Device device, CancellationToken cancellationToken);

    /// <summary>
    /// Asynchronously retrieves a list of all SmartKey profiles associated with the specified device.
    /// </summary>
    /// <param name="device">The <see cref="Device"/> containing connection and authentication information in order to create <see cref="DeviceOptions"/>.</param>
    /// <param name="cancellationToken">Token to cancel the operation.</param>
    /// <returns>Task representing the asynchronous operation with a <see cref="MapSmartkeyModelList"/> of smartKey profiles associated with the device.</returns>
    Task<MapSmartkeyModelList> GetAllSmartKeyProfilesAsync(Device device, CancellationToken cancellationToken);

    /// <summary>
    /// Asynchronously retrieves all multi device user ranges associated with the specified device.
    /// </summary>
    /// <param name="device">The <see cref="Device"/> containing connection and authentication information in order to create <see cref="DeviceOptions"/>.</param>
    /// <param name="cancellationToken">Token to cancel the operation.</param>
    /// <returns>
    /// Task representing the asynchronous operation with a <see cref="MapMultiDeviceUserRange"/> of multi device user ranges associated with the device.
    /// </returns>
    /// <exception cref="DeviceConnectionEstablishException">Thrown when the device connection could not be established.</exception>
    /// <exception cref="DeviceUnreachableException">Thrown when the device is unreachable.</exception>
    /// <exception cref="ArgumentException">Thrown when the provided device is either null or invalid.</exception>
    /// <exception cref="OperationCanceledException">Thrown when cancellation is requested.</exception>
    /// <exception cref="ObjectDisposedException">Thrown when attempting to get device multi device user ranges of a disposed resource.</exception>
    Task<MapMultiDeviceUserRange> GetAllMultiDeviceUserRangesAsync(Device device, CancellationToken cancellationToken);

    /// <summary>
    /// Asynchronously updates the multi device user ranges for the specified device.
    /// </summary>
    /// <param name="device">The <see cref="Device"/> containing connection and authentication information in order to create <see cref="DeviceOptions"/>.</param>
    /// <param name="multiUserRanges">The multi device user ranges to be updated.</param>
    /// <param name="valvozaUserGroupSyncID">The synchronization ID for the user group.</param>
    /// <param name="cancellationToken">Token to cancel the operation.</param>
    /// <returns>A task representing the asynchronous operation.</returns>
    /// <exception cref="DeviceConnectionEstablishException">Thrown when the device connection could not be established.</exception>
    /// <exception cref="DeviceUnreachableException">Thrown when the device is unreachable.</exception>
    /// <exception cref="ArgumentException">Thrown when the provided device is either null or invalid.</exception>
    /// <exception cref="OperationCanceledException">Thrown when cancellation is requested.</exception>
    /// <exception cref="ObjectDisposedException">Thrown when attempting to update device multi device user ranges for a disposed resource.</exception>
    Task UpdateMultiDeviceUserRangesAsync(Device device, IReadOnlyCollection<MultiUserRange> multiUserRanges, long valvozaUserGroupSyncID, CancellationToken cancellationToken);

    /// <summary>
    /// Asynchronously synchronizes the date and time on the specified device.
    /// </summary>
    /// <param name="device">The <see cref="Device"/> containing connection and authentication information in order to create <see cref="DeviceOptions"/>.</param>
    /// <param name="cancellationToken">A cancellation token to observe for cancellation requests.</param>
    /// <returns>A task representing the asynchronous operation.</returns>
    /// <exception cref="DeviceConnectionEstablishException">Thrown when the device connection could not be established.</exception>
    /// <exception cref="DeviceUnreachableException">Thrown when the device is unreachable.</exception>
    /// <exception cref="ArgumentException">Thrown when the provided device is either null or invalid.</exception>
    /// <exception cref="OperationCanceledException">Thrown when cancellation is requested.</exception>
    /// <exception cref="ObjectDisposedException">Thrown when attempting to synchronize device date time of a disposed resource.</exception>
    Task SynchronizeDateTimeAsync(Device device, CancellationToken cancellationToken);
}
