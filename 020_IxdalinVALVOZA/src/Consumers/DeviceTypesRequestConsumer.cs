/*
 * Answers device-type requests from the message bus, but only for the VALVOZA domain. Consume
 * ignores a message that has no context or no body. It logs and ignores a request for any other
 * domain. Otherwise it passes the context to HandleRequestAsync, which uses AutoMapper to map an
 * empty device-type array to the response contract and replies to the requester. Any exception
 * while mapping or replying is logged and swallowed, so the requester gets no reply in that case.
 */
using AutoMapper;
using Ixdalin.MessageBroker.Contracts.Payloads;
using Ixdalin.MessageBroker.Contracts.RequestResponse.DeviceTypes;
using MassTransit;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Consumers
{
	/// <summary>
	/// Device types request consumer.
	/// </summary>
	internal sealed class DeviceTypesRequestConsumer :
		IConsumer<IDeviceTypesRequest>
	{
		private readonly ILogger<DeviceTypesRequestConsumer> _logger;
		private readonly IMapper _mapper;

		/// <summary>
		/// Initializes a new instance of the <see cref="DeviceTypesRequestConsumer"/> class.
		/// </summary>
		/// <param name="logger">The logger.</param>
		/// <param name="mapper">The mapper.</param>
		/// <exception cref="ArgumentNullException"></exception>
		public DeviceTypesRequestConsumer(ILogger<DeviceTypesRequestConsumer> logger, IMapper mapper)
		{
			_logger = logger ?? throw new ArgumentNullException(nameof(logger));
			_mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
		}

		/// <inheritdoc />
		public async Task Consume(ConsumeContext<IDeviceTypesRequest> context)
		{
			// A null context or a null message returns at once, with no reply and no log entry.
			if (context?.Message == null)
			{
				return;
			}

			IDeviceTypesRequest message = context.Message;

			// We only care about VALVOZA generated events
			if (message.DomainId != "VALVOZA")
			{
				// The domain check is an exact, case-sensitive string comparison. A request for
				// another domain is only logged as a warning and gets no reply.
				_logger.LogWarning("{CorrelationId} Ignoring request for device types of domain '{DomainId}'!",
					context.CorrelationId, message.DomainId);

				return;
			}

			await HandleRequestAsync(context);
		}

		private async Task HandleRequestAsync(ConsumeContext<IDeviceTypesRequest> context)
		{
			try
			{
				DeviceType[] deviceTypes = Array.Empty<DeviceType>();
				IDeviceTypesResponse response =
					_mapper.Map<IDeviceTypesResponse>(deviceTypes);

				await context.RespondAsync(response);
			}
			catch (Exception ex)
			{
				// The exception is logged and not rethrown, so Consume completes normally even
				// when the reply fails.
				_logger.LogError(ex, "Failed to handle event types request");
			}
		}
	}
}
