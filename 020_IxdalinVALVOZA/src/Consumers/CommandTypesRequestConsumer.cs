using AutoMapper;
using Ixdalin.MessageBroker.Contracts.Payloads;
using Ixdalin.MessageBroker.Contracts.RequestResponse.CommandTypes;
using MassTransit;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Consumers
{
	/// <summary>
	/// Command types request consumer.
	/// </summary>
	internal sealed class CommandTypesRequestConsumer :
		IConsumer<ICommandTypesRequest>
	{
		private readonly ILogger<CommandTypesRequestConsumer> _logger;
		private readonly IMapper _mapper;

		/// <summary>
		/// Initializes a new instance of the <see cref="CommandTypesRequestConsumer"/> class.
		/// </summary>
		/// <param name="logger">The logger.</param>
		/// <param name="mapper">The mapper.</param>
		/// <exception cref="ArgumentNullException"></exception>
		public CommandTypesRequestConsumer(ILogger<CommandTypesRequestConsumer> logger, IMapper mapper)
		{
			_logger = logger ?? throw new ArgumentNullException(nameof(logger));
			_mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
		}

		/// <inheritdoc />
		public async Task Consume(ConsumeContext<ICommandTypesRequest> context)
		{
			if (context?.Message == null)
			{
				return;
			}

			ICommandTypesRequest message = context.Message;

			// We only care about VALVOZA generated events
			if (message.DomainId != "VALVOZA")
			{
				_logger.LogWarning("{CorrelationId} Ignoring request for event types of domain '{DomainId}'!",
					context.CorrelationId, message.DomainId);

				return;
			}

			// Unlike the area and device consumers there is no try/catch here, so a mapping or
			// respond failure propagates to MassTransit.
			ICommandTypesResponse response = HandleRequest();

			await context.RespondAsync(response);
		}

		private ICommandTypesResponse HandleRequest()
		{
			// No command types exist for this domain, so the list is always empty.
			CommandType[] commandTypes = Array.Empty<CommandType>();
			return _mapper.Map<ICommandTypesResponse>(commandTypes);
		}
	}
}
