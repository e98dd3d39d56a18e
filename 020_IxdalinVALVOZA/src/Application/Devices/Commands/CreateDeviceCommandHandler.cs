/*
 * Registers a device only after asking the real device for its information and checking the answer
 * against the request. The command is mapped to a lookup model and the provider returns the
 * device's details. Creation goes ahead only if the reported serial number equals the entered
 * product id and a thumbprint is present. The domain service then creates the device, and the
 * result is mapped to a configuration model. Apart from a null request, every failure, including
 * exceptions, comes back as a failure result rather than being thrown.
 */
using AutoMapper;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.Exceptions.Devices;
using Ixdalin.VALVOZA.Domain.Services;
using Ixdalin.VALVOZA.MAP5000.Integration.Models.Devices;
using Ixdalin.VALVOZA.MAP5000.Integration.Providers;
using Ixdalin.VALVOZA.Models.Devices;

namespace Ixdalin.VALVOZA.Application.Devices.Commands
{
	internal sealed class CreateDeviceCommandHandler : IRequestHandler<CreateDeviceCommand, ResultModel<DeviceConfig>>
	{
		private readonly ILogger<CreateDeviceCommandHandler> _logger;
		private readonly IDeviceProvider _deviceProvider;
		private readonly IDeviceService _deviceService;
		private readonly IMapper _mapper;

		public CreateDeviceCommandHandler(ILogger<CreateDeviceCommandHandler> logger, IDeviceProvider deviceProvider, IDeviceService deviceService, IMapper mapper)
		{
			_logger = logger ?? throw new ArgumentNullException(nameof(logger));
			_deviceProvider = deviceProvider ?? throw new ArgumentNullException(nameof(deviceProvider));
			_mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
			_deviceService = deviceService ?? throw new ArgumentNullException(nameof(deviceService));
		}
		public async Task<ResultModel<DeviceConfig>> Handle(CreateDeviceCommand request, CancellationToken cancellationToken)
		{
			ArgumentNullException.ThrowIfNull(request);
			_logger.LogInformation("Called Handle for {Handler}.", nameof(CreateDeviceCommandHandler));

			try
			{
				// The mapping configuration decides which command fields reach the lookup model
				// sent to the provider.
				var getPanelResponse = _mapper.Map<GetDeviceInformationModel>(request);
				DeviceInfo? device = await _deviceProvider.GetDeviceInformationAsync(getPanelResponse, cancellationToken);

				// A null reply or a blank serial number means the device could not be identified,
				// so nothing is created.
				if (device == null || string.IsNullOrWhiteSpace(device.SerialNumber))
				{
					_logger.LogInformation("{Handler} - Can't find panel serial number", nameof(CreateDeviceCommandHandler));
					return ResultModel<DeviceConfig>.FailureModelResult(new DeviceFailedToRequestSerialNumberException());
				}

				// The comparison is exact and case-sensitive, so a product id of "abc" does not
				// match a serial number of "ABC".
				if (request.ProductId != device.SerialNumber)
				{
					_logger.LogInformation("{Handler} - User entered wrong serial number. Can't find panel with product id: {ProductId}", nameof(CreateDeviceCommandHandler), request.ProductId);
					return ResultModel<DeviceConfig>.FailureModelResult(new DeviceSerialNumberDoesNotMatchException());
				}

				// The thumbprint comes from the device's reply, not from the user, and the create
				// call needs it.
				if (string.IsNullOrWhiteSpace(device.Thumbprint))
				{
					_logger.LogError("{Handler} - Panel has no thumbprint.", nameof(CreateDeviceCommandHandler));
					return ResultModel<DeviceConfig>.FailureModelResult(new DeviceThumbprintMissingException());
				}

				// The IPv4 address is passed as both address arguments of the network address.
				// Order is fixed at 0, and the group is null, passed through the null-forgiving
				// operator.
				var newDevice = await _deviceService.CreateDeviceAsync(
											name: request.Name,
											description: request.Description,
											order: 0,
											thumbprint: device.Thumbprint,
											username: request.Username,
											password: request.Password,
											group: null!,
											networkAddress: new DeviceNetworkAddress(request.IPV4, request.IPV4, request.Port),
											productId: new DeviceProductId(request.ProductId),
											effectivateChanges: true,
											cancellationToken: cancellationToken);

				var newDeviceConfig = _mapper.Map<DeviceConfig>(newDevice);
				return ResultModel<DeviceConfig>.SuccessModelResult(newDeviceConfig);
			}
			catch (Exception ex)
			{
				_logger.LogError(ex, "{Handler} failed.", nameof(CreateDeviceCommandHandler));
				return ResultModel<DeviceConfig>.FailureModelResult(ex);
			}
		}
	}
}
