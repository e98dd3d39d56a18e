/*
 * Carries the id of a device to import as a reference device, and rejects an empty Guid with
 * ArgumentNullException.
 */
using Ixdalin.VALVOZA.Common.Models;

namespace Ixdalin.VALVOZA.Application.Devices.Commands
{
	internal sealed record ImportReferenceDeviceCommand : IRequest<ResultModel>
	{
		public ImportReferenceDeviceCommand(Guid deviceId)
		{
			if (deviceId == Guid.Empty)
				throw new ArgumentNullException(nameof(deviceId));

			DeviceId = deviceId;
		}

		public Guid DeviceId { get; }
	}
}
