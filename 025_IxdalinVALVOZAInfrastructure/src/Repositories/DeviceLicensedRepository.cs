/*
 * Wraps another device repository and puts a license-limit check in front of each add. Reads,
 * updates, deletes, the unit of work and the query source pass straight through to the wrapped
 * instance. AddManyAsync sends each device through AddAsync, so the wrapped repository only sees a
 * device after it has passed the check.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.SeedWork;
using Ixdalin.VALVOZA.Infrastructure.Services;

namespace Ixdalin.VALVOZA.Infrastructure.Repositories;
internal sealed class DeviceLicensedRepository : IDeviceRepository
{
    private readonly IDeviceRepository _inner;
    private readonly ILicenseCheckService _licenseService;

    public DeviceLicensedRepository(
        IDeviceRepository inner,
        ILicenseCheckService licenseService)
    {
        _inner = inner ?? throw new ArgumentNullException(nameof(inner));
        _licenseService = licenseService
                          ?? throw new ArgumentNullException(nameof(licenseService));
    }

    /// <summary>
    /// Returning the wrapped repository's unit of work keeps one commit boundary for both.
    /// </summary>
    public IUnitOfWork UnitOfWork => _inner.UnitOfWork;

    public IQueryable<Device> AllDevices => _inner.AllDevices;

    public async Task<Device> AddAsync(Device device, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(device, nameof(device));

        // The check runs for one device before the inner add, so if it throws, the device never
        // reaches the wrapped repository.
        await _licenseService.CheckDeviceLicenseLimitsAsync(1, cancellationToken);

        return await _inner.AddAsync(device, cancellationToken);
    }

    public async Task AddManyAsync(IEnumerable<Device> devices, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(devices, nameof(devices));

        // Devices are checked and added one by one, so if the third of three exceeds the limit,
        // the first two are already with the inner repository when the exception surfaces. An
        // empty sequence makes no check.
        foreach (var device in devices)
        {
            await AddAsync(device, cancellationToken);
        }
    }

    public Task DeleteAsync(Guid id, byte[] rowVersion, CancellationToken cancellationToken)
    {
        return _inner.DeleteAsync(id, rowVersion, cancellationToken);
    }

    public Task<Device?> GetAsync(Guid id, CancellationToken cancellationToken)
    {
        return _inner.GetAsync(id, cancellationToken);
    }

    public Task<Device?> GetByNameAsync(string name, CancellationToken cancellationToken)
    {
        return _inner.GetByNameAsync(name, cancellationToken);
    }

    public Task<Device?> GetByNetworkAddressAsync(string ip, ushort port, CancellationToken cancellationToken)
    {
        return _inner.GetByNetworkAddressAsync(ip, port, cancellationToken);
    }

    public Task<Device?> GetWithDeviceAssignmentsAsync(Guid id, CancellationToken cancellationToken)
    {
        return _inner.GetWithDeviceAssignmentsAsync(id, cancellationToken);
    }

    public Task UpdateAsync(Device device, byte[] rowVersion, CancellationToken cancellationToken)
    {
        return _inner.UpdateAsync(device, rowVersion, cancellationToken);
    }

    public Task UpdateManyAsync(IEnumerable<Device> devices, CancellationToken cancellationToken)
    {
        return _inner.UpdateManyAsync(devices, cancellationToken);
    }
}
