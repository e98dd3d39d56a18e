/*
 * Packs a device id and a timeout into a MediatR request answered with a ResultModel of
 * MapDeviceInformation.
 */
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.MAP5000.Integration.Models.Maps;
using MediatR;

namespace Ixdalin.VALVOZA.Application.Devices.Queries
{
    internal sealed record GetDeviceInformationQuery : IRequest<ResultModel<MapDeviceInformation>>
    {
        public uint Timeout { get; }

        public Guid DeviceId { get; }

        public GetDeviceInformationQuery(Guid deviceId, uint? timeout = null)
        {
            // An empty Guid is refused, so DeviceId is never empty.
            if (deviceId.Equals(Guid.Empty))
            {
                throw new ArgumentNullException(nameof(deviceId));
            }

            DeviceId = deviceId;
            // A null or omitted timeout becomes 30; an explicit 0 stays 0.
            Timeout = timeout ?? 30;
        }
    }
}
