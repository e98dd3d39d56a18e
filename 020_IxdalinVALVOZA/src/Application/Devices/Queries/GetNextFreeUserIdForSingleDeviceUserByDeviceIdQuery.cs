/*
 * Request for the next free user id of a device, answered with a result wrapping FreeUserIdModel.
 */
using System;

using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Models.Persons;

using MediatR;

namespace Ixdalin.VALVOZA.Application.Devices.Queries;

internal sealed record GetNextFreeUserIdForSingleDeviceUserByDeviceIdQuery : IRequest<ResultModel<FreeUserIdModel>>
{
    /// <summary>
    /// Guid.Empty is rejected with ArgumentNullException, so no request exists without a real
    /// device id.
    /// </summary>
    public GetNextFreeUserIdForSingleDeviceUserByDeviceIdQuery(Guid deviceId)
    {
        if (deviceId.Equals(Guid.Empty))
            throw new ArgumentNullException(nameof(deviceId));

        DeviceId = deviceId;
    }

    public Guid DeviceId { get; }
}
