/*
 * Checks whether a number of new devices or persons still fits the limits of the current license.
 * Each public check starts a count query on the matching repository, which is resolved lazily on
 * first use, and hands that query to one shared validation. The validation fetches the license at
 * the same time as the count, waits for both, and throws if there is no license or if the new
 * total would pass the limit. Nothing is returned on success.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.Exceptions.Licenses;
using Ixdalin.VALVOZA.Infrastructure.Models;
using Microsoft.EntityFrameworkCore;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Ixdalin.VALVOZA.Infrastructure.Services;

internal sealed class LicenseCheckService : ILicenseCheckService
{
    private readonly Lazy<IDeviceRepository> _deviceRepository;
    private readonly Lazy<IPersonRepository> _personRepository;
    private readonly ILicensingService _licenseService;

    public LicenseCheckService(Lazy<IDeviceRepository> deviceRepository, Lazy<IPersonRepository> personRepository, ILicensingService licenseService)
    {
        _deviceRepository = deviceRepository ?? throw new ArgumentNullException(nameof(deviceRepository));
        _personRepository = personRepository ?? throw new ArgumentNullException(nameof(personRepository));
        _licenseService = licenseService ?? throw new ArgumentNullException(nameof(licenseService));
    }

    public Task CheckDeviceLicenseLimitsAsync(uint numInserts, CancellationToken cancellationToken)
    {
        // The count query starts here, before numInserts has been validated.
        var repoTask = _deviceRepository.Value.AllDevices.CountAsync(cancellationToken);
        return Validate(numInserts, false, repoTask, cancellationToken);
    }

    public Task CheckUserLicenseLimitsAsync(uint numInserts, CancellationToken cancellationToken)
    {
        var repoTask = _personRepository.Value.AllPersons.CountAsync(cancellationToken);
        return Validate(numInserts, true, repoTask, cancellationToken);
    }

    private async Task Validate(uint numInserts, bool checkUsers, Task<int> repoTask, CancellationToken cancellationToken)
    {
        // Because the method is async, this exception and the license exceptions below all reach
        // the caller through the returned task.
        ArgumentOutOfRangeException.ThrowIfLessThan(numInserts, 1u, nameof(numInserts));
        var licenseTask = _licenseService.GetLicenseAsync(cancellationToken);

        await Task.WhenAll(new Task[] { licenseTask, repoTask });
        LicenseModel license = await licenseTask;
        var existingCount = await repoTask;

        var maxAllowed = checkUsers ? license.NumberOfUsers : license.NumberOfDevices;

        // The license check comes before the limit check, so a missing license is reported even
        // when the counts would fit.
        if (!license.HasLicense)
        {
            throw new NoLicenseException("You do not have a valid license.");
        }

        // Example: with a limit of 10 and 8 existing rows, 2 inserts pass because 10 is not less
        // than 10, but 3 inserts throw because 10 is less than 11.
        if (maxAllowed < existingCount + numInserts)
        {
            throw new LicenseExceededException(checkUsers ? $"The max. number of licensed user ({maxAllowed}) is exceeded" : $"The max. number of licensed devices ({maxAllowed}) is exceeded");
        }
    }
}
