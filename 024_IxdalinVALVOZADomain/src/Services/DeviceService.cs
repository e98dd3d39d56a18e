/*
 * Creates devices after checking that no existing device shares the name or network address,
 * switches an existing device to secure mode, and fetches devices by id, all through one injected
 * device repository. Creation adds a device in Pending synchronization status and saves only when
 * effectivateChanges is true, while securing a device always saves. Both saving paths go through
 * PersistChangesAsync, which turns a failed save result into an exception.
 */
namespace Ixdalin.VALVOZA.Domain.Services;

using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AggregatesModel.DeviceAggregate;
using AggregatesModel.DeviceAssignmentAggregate;
using AggregatesModel.DeviceGroupAggregate;
using SeedWork;
using Exceptions.Database;
using Exceptions.Devices;
using Models;

/// <inheritdoc cref="IDeviceService" />
internal sealed class DeviceService : IDeviceService, IDomainService
{
    private readonly IDeviceRepository _deviceRepository;

    public DeviceService(IDeviceRepository deviceRepository)
    {
        // A null repository is rejected here, so later methods can use the field without null
        // checks.
        this._deviceRepository = deviceRepository ?? throw new ArgumentNullException(nameof(deviceRepository));
    }

    /// <inheritdoc cref="IDeviceService.CreateDeviceAsync(string,string,int,string?,string,string,DeviceGroup,DeviceNetworkAddress,DeviceProductId,bool,CancellationToken)" />
    public async Task<Device> CreateDeviceAsync(
        string name,
        string description,
        int order,
        string thumbprint,
        string username,
        string password,
        DeviceGroup group,
        DeviceNetworkAddress networkAddress,
        DeviceProductId productId,
        bool effectivateChanges = false,
        CancellationToken cancellationToken = default)
    {
        // The name check runs before the address check, so a device clashing on both reports the
        // name error.
        var existingDevice = await this._deviceRepository.GetByNameAsync(name, cancellationToken);
        if (existingDevice != null)
        {
            throw new DeviceWithSameNameAlreadyExistsException(name);
        }

        // A clash needs both IPV4 and Port to match; the same IP with a different port passes.
        var deviceWithSameNetwork = await this._deviceRepository.GetByNetworkAddressAsync(networkAddress.IPV4, networkAddress.Port, cancellationToken);
        if (deviceWithSameNetwork != null)
        {
            throw new DeviceWithSameNetworkAddressAlreadyExistsException();
        }

        // New devices start Pending with an empty list of assignments.
        var newPendingDevice = new Device(
            name: name,
            description: description,
            order: order,
            thumbprint: thumbprint,
            username: username,
            password: password,
            deviceGroup: group,
            networkAddress: networkAddress,
            productId: productId,
            synchronizationStatus: DeviceSynchronizationStatus.Pending,
            deviceAssignments: Enumerable.Empty<DeviceAssignment>().ToList());

        var newDevice = await this._deviceRepository.AddAsync(newPendingDevice, cancellationToken);

        // When false, no save is requested here.
        if (effectivateChanges)
        {
            await this.PersistChangesAsync(cancellationToken);
        }

        return newDevice;
    }

    /// <inheritdoc cref="IDeviceService.ChangeDeviceToSecure" />
    public async Task ChangeDeviceToSecure(
        Device device,
        string thumbprint,
        byte[] concurrencyToken,
        CancellationToken cancellationToken = default)
    {
        // An already-secure device throws before any change, so its thumbprint is not overwritten.
        if (device.Secure)
        {
            throw new DeviceAlreadyMarkedAsSecureException("This is already a device marked as secure.");
        }

        // Name, description and address are passed back unchanged; only secure, thumbprint and
        // status change, and status returns to Pending.
        device.Update(
            name: device.Name,
            description: device.Description,
            secure: true,
            thumbprint: thumbprint,
            address: device.NetworkAddress,
            synchronizationStatus: DeviceSynchronizationStatus.Pending);

        // The update and the save run back to back, with the caller's concurrency token passed to
        // the update.
        await this._deviceRepository.UpdateAsync(device, concurrencyToken, cancellationToken);
        await this.PersistChangesAsync(cancellationToken);
    }

    /// <inheritdoc cref="IDeviceService.GetDeviceAsync" />
    public async Task<Device> GetDeviceAsync(Guid deviceId, CancellationToken cancellationToken = default)
    {
        return await this._deviceRepository.GetAsync(deviceId, cancellationToken);
    }

    private async Task PersistChangesAsync(CancellationToken cancellationToken)
    {
        DomainResponse saveChangesResult = await this._deviceRepository.UnitOfWork.SaveEntitiesAsync(cancellationToken);
        if (!saveChangesResult.Successful)
        {
            // The error's own exception is thrown when present; a missing Error or Exception falls
            // back to a plain DatabaseException.
            throw saveChangesResult.Error?.Exception ?? new DatabaseException();
        }
    }
}
