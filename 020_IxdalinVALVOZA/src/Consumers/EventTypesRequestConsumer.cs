/*
 * Answers event-type requests for the VALVOZA domain with one page of event types. Consume skips
 * empty messages and messages for other domains. HandleRequestAsync reads the paging cursor as a
 * numeric offset and gets the matching types from FilterEventTypes, which queries the injected
 * provider. It takes one item more than the page size to learn whether another page exists. The
 * page and the next cursor are then mapped together into the response.
 */
using AutoMapper;
using Ixdalin.MessageBroker.Contracts.Payloads;
using Ixdalin.MessageBroker.Contracts.RequestResponse.EventTypes;
using Ixdalin.VALVOZA.AMS.Integration.Events;
using MassTransit;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Consumers
{
	/// <summary>
	/// Event types request consumer.
	/// </summary>
	internal sealed class EventTypesRequestConsumer :
		IConsumer<IEventTypesRequest>
	{
		private readonly ILogger<EventTypesRequestConsumer> _logger;
		private readonly IEventTypeProvider _eventTypeProvider;
		private readonly IMapper _mapper;

		/// <summary>
		/// Initializes a new instance of the <see cref="EventTypesRequestConsumer"/> class.
		/// </summary>
		/// <param name="logger">The logger.</param>
		/// <param name="eventTypeProvider">Event type provider.</param>
		/// <param name="mapper">The mapper.</param>
		/// <exception cref="ArgumentNullException"></exception>
		public EventTypesRequestConsumer(ILogger<EventTypesRequestConsumer> logger, IEventTypeProvider eventTypeProvider,
			IMapper mapper)
		{
			_logger = logger ?? throw new ArgumentNullException(nameof(logger));
			_eventTypeProvider = eventTypeProvider ?? throw new ArgumentNullException(nameof(eventTypeProvider));
			_mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
		}

		/// <inheritdoc />
		public async Task Consume(ConsumeContext<IEventTypesRequest> context)
		{
			if (context?.Message == null)
			{
				return;
			}

			IEventTypesRequest message = context.Message;

			// We only care about VALVOZA generated events
			if (message.DomainId != "VALVOZA")
			{
				_logger.LogWarning("{CorrelationId} Ignoring request for event types of domain '{DomainId}'!",
					context.CorrelationId, message.DomainId);

				return;
			}

			IEventTypesResponse response = await HandleRequestAsync(context.Message);

			await context.RespondAsync(response);
		}

		private Task<IEventTypesResponse> HandleRequestAsync(IEventTypesRequest request)
		{
			// When the request has no paging information, a default paging request is built in its
			// place.
			PagingRequest pagingRequest = request.PagingRequest ?? new PagingRequest(null, 100);

			int limit = pagingRequest.Limit;
			// A null or empty cursor means offset 0. Any other cursor must parse as an integer; if
			// it does not, int.Parse throws and the exception leaves Consume.
			int offset = string.IsNullOrEmpty(pagingRequest.Cursor) ? 0 : int.Parse(pagingRequest.Cursor);

			// Used to detect if more elements exist than the specified limit
			List<EventType> eventTypes = FilterEventTypes(request)
				.Skip(offset)
				.Take(limit + 1)
				.ToList();

			// Example: offset 200 and limit 100 fetch up to 101 items. If 101 come back, the next
			// cursor is "300". If 60 come back, the cursor is null and this is the last page. Only
			// the first limit items are passed to the mapper.
			string? nextCursor = eventTypes.Count <= limit ? null : (offset + limit).ToString();
			IEventTypesResponse response = _mapper.Map<IEventTypesResponse>((eventTypes.Take(limit), nextCursor));

			return Task.FromResult(response);
		}

		private IQueryable<EventType> FilterEventTypes(IEventTypesRequest request)
		{
			IQueryable<EventType> filteredEventTypes =
				_eventTypeProvider.GetEventTypes().AsQueryable();

			if (request.Name != null)
			{
				// Each filter that is set narrows the same query, so the filters combine with AND.
				// Name must be contained in the type's name, which is a case-sensitive substring
				// match.
				filteredEventTypes = filteredEventTypes.Where(x => x.Name.Contains(request.Name));
			}

			if (request.Tag != null)
			{
				filteredEventTypes = filteredEventTypes.Where(x => x.Tags.Contains(request.Tag));
			}

			if (request.EventTypeId != null)
			{
				// EventTypeId keeps only the types whose Id equals the requested id.
				filteredEventTypes = filteredEventTypes.Where(x => x.Id == request.EventTypeId);
			}

			if (request.Category != null)
			{
				filteredEventTypes = filteredEventTypes.Where(x => x.Categories.Contains(request.Category));
			}

			return filteredEventTypes;
		}
	}
}
