namespace Ixdalin.VALVOZA.Providers
{
    using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
    using Ixdalin.VALVOZA.Domain.Models;
    using Ixdalin.VALVOZA.Models.Devices;
    using Ixdalin.VALVOZA.Models.Maps;
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Defines a data provider interface for device service.
    /// </summary>
    internal interface IDeviceProvider
    {
        /// <summary>
        /// Gets the connected device's certificate thumbprint.
        /// </summary>
        /// <param name="ipAddress">The ip address of the device.</param>
        /// <param name="port">The port to connect.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>A task with the result of the device's certificate thumbprint.</returns>
        Task<string> GetCertificateThumbprintAsync(
            string ipAddress,
            ushort port,
            CancellationToken cancellationToken);

        /// <summary>
        /// Gets the device info.
        /// </summary>
        /// <param name="getDeviceInformationModel">The model to get the device information.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>A task with the result of device info.</returns>
        Task<DeviceConfig> GetDeviceInformationAsync(
            GetDeviceInformationModel getDeviceInformationModel,
            CancellationToken cancellationToken);

        /// <summary>
        /// Get a list of all device users IDs.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>List of the Id.</returns>
        public Task<IReadOnlyList<string>> GetAllDeviceUserIdsAsync(
            Device device,
            CancellationToken cancellationToken);

        /// <summary>
        /// Gets the sync status from the device.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="timeout">The timeout for the request.</param>
        /// <returns>A task with the result of <see cref="MapSynchronizationIDsModel"/>.</returns>
        public Task<MapSynchronizationIDsModel> GetSyncStatusAsync(
            Device device,
            CancellationToken cancellationToken,
            TimeSpan? timeout = default);

        /// <summary>
        /// Create the user into the device.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="createUserModel">The map user model.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<MapUserModelSyncIDModel> CreateUserAsync(
            Device device,
            MapUserModelPost createUserModel,
            CancellationToken cancellationToken);

        /// <summary>
        /// Update the user into the device.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="updateUserModel">The map user model.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<MapUserModelSyncIDModel> UpdateUserAsync(
            Device device,
            MapUserModelPost updateUserModel,
            CancellationToken cancellationToken);

        /// <summary>
        /// Deletes the user of the device.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="deleteUserModel">The model that represents the login ID.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<MapUserModelSyncIDModel> DeleteUserAsync(
            Device device,
            MapDeleteUserModel deleteUserModel,
            CancellationToken cancellationToken);

        /// <summary>
        /// Get all the users from the device.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="timeout">The timeout for the synchronous part of the request.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<MapUserModelList> GetAllDeviceUsersFromUserModelListAsync(
            Device device,
            TimeSpan? timeout,
            CancellationToken cancellationToken);

        /// <summary>
        /// Get the users changes from the device.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="syncId">The sync Id.</param>
        /// <param name="timeout">The timeout for the synchronous part of the request.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<MapUserModelList> GetAllDeviceUsersChangesFromUserModelListAsync(
            Device device,
            long syncId,
            TimeSpan timeout,
            CancellationToken cancellationToken);

        /// <summary>
        /// Get a user from the device.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="loginID">The login Id of the user.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<MapUserModelListModel> GetDeviceUserAsync(
            Device device,
            string loginID,
            CancellationToken cancellationToken);

        /// <summary>
        /// Gets the access profiles from the device.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<MapAccessModelList> GetAllAccessProfilesAsync(
            Device device,
            CancellationToken cancellationToken);

        /// <summary>
        /// Gets the Smart Key profiles from the device.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<MapSmartkeyModelList> GetAllSmartKeyProfilesAsync(
            Device device,
            CancellationToken cancellationToken);

        /// <summary>
        /// Gets the multi device user ranges from the device.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<MapMultiDeviceUserRange> GetAllMultiDeviceUserRangesAsync(
            Device device,
            CancellationToken cancellationToken);

        /// <summary>
        /// Sets the updated multi device user ranges to the device.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="multiUserRanges">The multi user ranges.</param>
        /// <param name="valvozaUserGroupSyncID">The Multi User Management user group sync ID.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task UpdateMultiDeviceUserRangesAsync(
            Device device,
            IReadOnlyCollection<MultiUserRange> multiUserRanges,
            long valvozaUserGroupSyncID,
            CancellationToken cancellationToken);

        /// <summary>
        /// Synchronizes the date time of the device.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task SynchronizeDateTimeAsync(
            Device device,
            CancellationToken cancellationToken);
    }
}
