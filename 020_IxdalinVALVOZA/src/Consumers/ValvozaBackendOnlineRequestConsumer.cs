using AutoMapper;
using Ixdalin.MessageBroker.Contracts.RequestResponse.Valvoza;
using MassTransit;

namespace Ixdalin.VALVOZA.Consumers
{
	/// <summary>
	/// Consumer of online request from Valvoza Fe
	/// </summary>
	internal sealed class ValvozaBackendOnlineRequestConsumer :
		IConsumer<IValvozaBackendOnlineRequest>
	{
		private readonly IMapper _mapper;

		/// <summary>
		/// Initializes a new instance of the <see cref="ValvozaBackendOnlineRequestConsumer"/> class.
		/// </summary>
		/// <param name="mapper">The mapper.</param>
		/// <exception cref="ArgumentNullException"></exception>
		public ValvozaBackendOnlineRequestConsumer(IMapper mapper)
		{
			_mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
		}

		/// <inheritdoc />
		public Task Consume(ConsumeContext<IValvozaBackendOnlineRequest> context)
		{
			// Nothing is sent for a null message, so the requester times out.
			if (context == null || context.Message == null)
			{
				return Task.CompletedTask;
			}

			// The response is built from the current UTC time, so each reply carries the moment
			// the backend answered.
			IValvozaBackendOnlineResponse response = _mapper.Map<IValvozaBackendOnlineResponse>(DateTime.UtcNow);
			return context.RespondAsync(response);
		}
	}
}
