/*
 * Requests deletion of one device, carrying the concurrency token for the repository delete and a
 * flag to also remove the device's assignments.
 */
using Ixdalin.VALVOZA.Common.Models;

namespace Ixdalin.VALVOZA.Application.Devices.Commands
{
	internal sealed record DeleteDeviceCommand : IRequest<ResultModel>
	{
		public DeleteDeviceCommand(Guid deviceId, byte[] concurrencyToken, bool deleteAssignments = false)
		{
			// An empty Guid, or a null or zero-length token, throws ArgumentNullException.
			if (deviceId == Guid.Empty)
				throw new ArgumentNullException(nameof(deviceId));
			if (concurrencyToken is null || concurrencyToken.Length == 0)
				throw new ArgumentNullException(nameof(concurrencyToken));

			DeviceId = deviceId;
			ConcurrencyToken = concurrencyToken;
			DeleteAssignments = deleteAssignments;
		}

		public Guid DeviceId { get; }

		public bool DeleteAssignments { get; }

		public byte[] ConcurrencyToken { get; }
	}
}
