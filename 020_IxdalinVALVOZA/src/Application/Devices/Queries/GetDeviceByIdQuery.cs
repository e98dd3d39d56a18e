/*
 * Carries a device id as a MediatR request answered with a ResultModel of DeviceConfig.
 */
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Models.Devices;
using MediatR;

namespace Ixdalin.VALVOZA.Application.Devices.Queries
{
    internal sealed record GetDeviceByIdQuery : IRequest<ResultModel<DeviceConfig>>
    {
        public Guid DeviceId { get; }

        public GetDeviceByIdQuery(Guid deviceId)
        {
            // An empty Guid is refused here, so each query holds a non-empty id.
            if (deviceId.Equals(Guid.Empty))
            {
                throw new ArgumentNullException(nameof(deviceId));
            }

            DeviceId = deviceId;
        }
    }
}
