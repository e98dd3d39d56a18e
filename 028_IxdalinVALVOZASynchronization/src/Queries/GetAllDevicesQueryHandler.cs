/*
 * Returns the devices whose Secure flag is set, as a read-only list loaded without change
 * tracking. The query runs synchronously, and its result is wrapped in an already completed task.
 */
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Synchronization.Queries;

#region Internal Sealed Records

[EmptyMediatorRequest]
internal sealed record GetAllDevicesQuery : IRequest<IReadOnlyList<Device>>;

#endregion

internal sealed class GetAllDevicesQueryHandler : IRequestHandler<GetAllDevicesQuery, IReadOnlyList<Device>> {

    #region Private Read-Only Fields

    private readonly ILogger<GetAllDevicesQueryHandler> _logger;

    private readonly IDeviceRepository _deviceRepository;

    #endregion

    #region Constructors

    public GetAllDevicesQueryHandler(ILogger<GetAllDevicesQueryHandler> logger, IDeviceRepository deviceRepository) {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _deviceRepository = deviceRepository ?? throw new ArgumentNullException(nameof(deviceRepository));
    }

    #endregion

    #region IRequestHandler<GetAllDevicesQuery,IReadOnlyList<Device>> Members

    public Task<IReadOnlyList<Device>> Handle(GetAllDevicesQuery request, CancellationToken cancellationToken) {

        _logger.LogInformation("Called Handle for {Handler}.", nameof(GetAllDevicesQueryHandler));

        ArgumentNullException.ThrowIfNull(request);

        try {

            // The query executes at ToList inside Handle, so a database failure is logged and
            // thrown from the call itself rather than through the returned task.
            return Task.FromResult(_deviceRepository.AllDevices
                    .Where(x => x.Secure)
                    .AsNoTracking()
                    .ToList()
                    .AsReadOnly() as IReadOnlyList<Device>);
        }
        catch(Exception ex) {

            _logger.LogError(ex, "{Handler} failed.", nameof(GetAllDevicesQueryHandler));

            throw;
        }
    }

    #endregion
}
