/*
 * Answers area-type requests from the message bus, but only for the VALVOZA domain. Consume
 * ignores a message that has no context or no body. It logs and ignores a request for any other
 * domain. Otherwise it passes the context to HandleRequestAsync, which uses AutoMapper to map an
 * empty area-type array to the response contract and replies to the requester. Any failure while
 * mapping or replying is logged and swallowed, so no reply is sent in that case.
 */
using AutoMapper;
using Ixdalin.MessageBroker.Contracts.Payloads;
using Ixdalin.MessageBroker.Contracts.RequestResponse.AreaTypes;
using MassTransit;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Consumers
{
	/// <summary>
	/// Area types request consumer.
	/// </summary>
	internal sealed class AreaTypesRequestConsumer :
		IConsumer<IAreaTypesRequest>
	{
		private readonly ILogger<AreaTypesRequestConsumer> _logger;
		private readonly IMapper _mapper;

		/// <summary>
		/// Initializes a new instance of the <see cref="AreaTypesRequestConsumer"/> class.
		/// </summary>
		/// <param name="logger">The logger.</param>
		/// <param name="mapper">The mapper.</param>
		/// <exception cref="ArgumentNullException"></exception>
		public AreaTypesRequestConsumer(ILogger<AreaTypesRequestConsumer> logger, IMapper mapper)
		{
			_logger = logger ?? throw new ArgumentNullException(nameof(logger));
			_mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
		}

		/// <inheritdoc />
		public async Task Consume(ConsumeContext<IAreaTypesRequest> context)
		{
			// A null context or a null message ends the call without a reply and without a log
			// entry.
			if (context?.Message == null)
			{
				return;
			}

			IAreaTypesRequest message = context.Message;

			// We only care about VALVOZA generated events
			if (message.DomainId != "VALVOZA")
			{
				// The domain check is an exact, case-sensitive string comparison. A request for
				// another domain gets a warning in the log but no reply.
				_logger.LogWarning("{CorrelationId} Ignoring request for device types of domain '{DomainId}'!",
					context.CorrelationId, message.DomainId);

				return;
			}

			await HandleRequestAsync(context);
		}

		private async Task HandleRequestAsync(ConsumeContext<IAreaTypesRequest> context)
		{
			try
			{
				AreaType[] areaTypes = Array.Empty<AreaType>();
				IAreaTypesResponse response =
					_mapper.Map<IAreaTypesResponse>(areaTypes);

				await context.RespondAsync(response);
			}
			catch (Exception ex)
			{
				// Catching here keeps the exception from leaving Consume, so a failure never
				// reaches the message bus.
				_logger.LogError(ex, "Failed to handle event types request");
			}
		}
	}
}
