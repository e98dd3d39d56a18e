/*
 * Deletes a device after loading it together with its assignments. It refuses when assignments
 * exist, unless the command asks for them to be removed too. The assignment delete and the device
 * delete run first. The single SaveEntitiesAsync call on the device repository's unit of work then
 * decides whether the result is success or failure.
 */
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.Exceptions.Devices;
using Ixdalin.VALVOZA.Extensions;

namespace Ixdalin.VALVOZA.Application.Devices.Commands
{
	internal sealed class DeleteDeviceCommandHandler : IRequestHandler<DeleteDeviceCommand, ResultModel>
	{
		private readonly ILogger<DeleteDeviceCommandHandler> _logger;
		private readonly IDeviceRepository _deviceRepository;
		private readonly IDeviceAssignmentRepository _deviceAssignmentRepository;

		public DeleteDeviceCommandHandler(ILogger<DeleteDeviceCommandHandler> logger, IDeviceRepository deviceRepository, IDeviceAssignmentRepository deviceAssignmentRepository)
		{
			_logger = logger ?? throw new ArgumentNullException(nameof(logger));
			_deviceRepository = deviceRepository ?? throw new ArgumentNullException(nameof(deviceRepository));
			_deviceAssignmentRepository = deviceAssignmentRepository ?? throw new ArgumentNullException(nameof(deviceAssignmentRepository));
		}

		public async Task<ResultModel> Handle(DeleteDeviceCommand request, CancellationToken cancellationToken)
		{
			ArgumentNullException.ThrowIfNull(request);
			_logger.LogInformation("Called Handle for {Handler}.", nameof(DeleteDeviceCommandHandler));
			try
			{
				// Assignments are loaded with the device so the check and the optional delete
				// below can see them.
				var device = await _deviceRepository.GetWithDeviceAssignmentsAsync(request.DeviceId, cancellationToken);
				if (device == null)
				{
					_logger.LogInformation("{Handler} - Panel {DeviceId} not found", nameof(DeleteDeviceCommandHandler), request.DeviceId);
					// A missing device gives a not-found result, which is distinct from other
					// failures.
					return ResultModel.FailureResultNotFound(new DeviceNotFoundException());
				}

				if (!request.DeleteAssignments)
				{
					// With a null collection, the null-conditional comparison is false, so
					// deletion continues.
					if (device.DeviceAssignments?.Count > 0)
					{
						_logger.LogInformation("{Handler} - Panel {DeviceId} can't be deleted because it has assignments", nameof(DeleteDeviceCommandHandler), request.DeviceId);
						return ResultModel.FailureResult(new DeviceDeletionRejectedBecauseOfDeviceAssignmentsException());
					}
				}

				if (request.DeleteAssignments && device.DeviceAssignments != null)
				{
					// Assignments are removed before the device itself, and both are persisted by
					// the same save below.
					await _deviceAssignmentRepository.DeleteManyAsync(device.DeviceAssignments, cancellationToken);
				}

				// The concurrency token goes to the repository along with the id.
				await _deviceRepository.DeleteAsync(request.DeviceId, request.ConcurrencyToken, cancellationToken);

				var domainResponse = await _deviceRepository.UnitOfWork.SaveEntitiesAsync(cancellationToken);

				// A save that is not successful has its error converted into a failure result.
				return domainResponse.Successful
					? ResultModel.SuccessResult()
					: domainResponse.Error.ToFailureResult();
			}
			catch (Exception ex)
			{
				_logger.LogError(ex, "{Handler} failed.", nameof(DeleteDeviceCommandHandler));
				return ResultModel.FailureResult(ex);
			}
		}
	}
}
