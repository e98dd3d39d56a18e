/*
 * Carries the request to switch one device to secure mode, and its constructor rejects an empty
 * device id and a null or empty concurrency token, so the handler receives both.
 */
using Ixdalin.VALVOZA.Common.Models;
using MediatR;

namespace Ixdalin.VALVOZA.Application.Devices.Commands;

internal sealed record ChangeDeviceToSecureCommand : IRequest<Common.Models.ResultModel>
{
    public ChangeDeviceToSecureCommand(Guid deviceId, byte[] concurrencyToken)
    {
        if (deviceId == Guid.Empty)
        {
            throw new ArgumentNullException(nameof(deviceId));
        }

        if (concurrencyToken == null || concurrencyToken.Length == 0)
        {
            throw new ArgumentNullException(nameof(concurrencyToken));
        }

        DeviceId = deviceId;
        ConcurrencyToken = concurrencyToken;
    }

    public Guid DeviceId { get; }

    public byte[] ConcurrencyToken { get; }
}
