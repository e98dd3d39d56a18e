/*
 * Carries a request to replace one device's multi-user ranges, refusing an empty device ID or a
 * null range sequence at construction so the handler can rely on both.
 */
using System;
using System.Collections.Generic;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.MAP5000.Integration.Models.Devices;
using MediatR;

namespace Ixdalin.VALVOZA.Application.Devices.Commands;

internal sealed record SetDeviceMultiDeviceUserRangesCommand : IRequest<ResultModel>
{
    public SetDeviceMultiDeviceUserRangesCommand(IEnumerable<MultiUserRangeModel> ranges, Guid deviceId)
    {
        if (Guid.Empty.Equals(deviceId))
        {
            throw new ArgumentNullException(nameof(deviceId));
        }

        // Only null is rejected here; an empty sequence passes and is turned into a failure result
        // by the handler.
        Ranges = ranges ?? throw new ArgumentNullException(nameof(ranges));
        DeviceId = deviceId;
    }

    public IEnumerable<MultiUserRangeModel> Ranges { get; }

    public Guid DeviceId { get; }
}
