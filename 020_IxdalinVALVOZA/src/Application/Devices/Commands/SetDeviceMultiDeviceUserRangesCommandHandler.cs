/*
 * Handles the multi-user range command by rejecting an empty range list, loading the device from
 * the repository and reading the ranges the device provider reports. It then sends the mapped
 * request ranges back through the provider only when the comparison returns false. The update
 * passes the sync ID from that same read, so the read must come before the write. Every failure
 * after the null check is logged and returned as a failure result rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.Exceptions.Devices;
using Ixdalin.VALVOZA.MAP5000.Integration.Models.Devices;
using Ixdalin.VALVOZA.MAP5000.Integration.Models.Maps;
using Ixdalin.VALVOZA.MAP5000.Integration.Providers;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Application.Devices.Commands;

internal sealed class SetDeviceMultiDeviceUserRangesCommandHandler : IRequestHandler<SetDeviceMultiDeviceUserRangesCommand, ResultModel>
{
    private readonly ILogger<SetDeviceMultiDeviceUserRangesCommandHandler> _logger;
    private readonly IDeviceProvider _deviceProvider;
    private readonly IDeviceRepository _deviceRepository;
    private readonly IMapper _mapper;

    public SetDeviceMultiDeviceUserRangesCommandHandler(
        ILogger<SetDeviceMultiDeviceUserRangesCommandHandler> logger,
        IMapper mapper,
        IDeviceProvider deviceProvider,
        IDeviceRepository deviceRepository)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
        _deviceProvider = deviceProvider ?? throw new ArgumentNullException(nameof(deviceProvider));
        _deviceRepository = deviceRepository ?? throw new ArgumentNullException(nameof(deviceRepository));
    }

    public async Task<ResultModel> Handle(SetDeviceMultiDeviceUserRangesCommand request, CancellationToken cancellationToken)
    {
        // The null request is thrown before the try block, so it escapes as an exception instead
        // of becoming a failure result.
        if (request is null)
        {
            throw new ArgumentNullException(nameof(request));
        }

        _logger.LogInformation("Called Handle for {Handler}.", nameof(SetDeviceMultiDeviceUserRangesCommandHandler));

        try
        {
            // Checked before any I/O, so an empty list never reaches the repository or the device
            // provider.
            if (!request.Ranges.Any())
            {
                return ResultModel.FailureResult(new DeviceMultiDeviceRangesMissingException(), false);
            }

            var device = await _deviceRepository.GetAsync(request.DeviceId, cancellationToken);
            if (device is null)
            {
                return ResultModel.FailureResultNotFound(new DeviceNotFoundException());
            }

            MapMultiDeviceUserRange deviceRanges = await _deviceProvider.GetAllMultiDeviceUserRangesAsync(device, cancellationToken);
            if (!VerifyIfRangesMatch(request.Ranges, deviceRanges))
            {
                await _deviceProvider.UpdateMultiDeviceUserRangesAsync(
                    device,
                    _mapper.Map<IReadOnlyCollection<Domain.Models.MultiUserRange>>(request.Ranges),
                    deviceRanges.MultiDeviceUserRangeSyncID, cancellationToken);
            }

            return ResultModel.SuccessResult();
        }
        catch (Exception ex)
        {
            // Any exception is logged and returned instead of rethrown, including cancellation of
            // the awaited calls and a duplicate key raised by the comparison.
            _logger.LogError(ex, "{Handler} failed.", nameof(SetDeviceMultiDeviceUserRangesCommandHandler));
            return ResultModel.FailureResult(ex, false);
        }
    }

    /// <summary>
    /// Builds a dictionary keyed by each range's InitialValue with its FinalValue as value, then
    /// tests it with Equals against the device's UserIds. Two ranges sharing an InitialValue make
    /// ToDictionary throw.
    /// </summary>
    private static bool VerifyIfRangesMatch(IEnumerable<MultiUserRangeModel> newRanges, MapMultiDeviceUserRange deviceRanges)
    {
        return newRanges.ToDictionary(x => x.InitialValue, x => x.FinalValue).Equals(deviceRanges.UserIds);
    }
}
