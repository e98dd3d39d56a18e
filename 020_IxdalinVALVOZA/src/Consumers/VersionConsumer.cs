using AutoMapper;
using Ixdalin.MessageBroker.Contracts.Commands.Versions;
using Ixdalin.MessageBroker.Contracts.Facts.Versions;
using Ixdalin.VALVOZA.Common.Providers;
using MassTransit;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Consumers
{
	/// <summary>
	/// Version request consumer.
	/// </summary>
	internal sealed class VersionConsumer :
		IConsumer<ISendVersionCommand>
	{
		private readonly ILogger<VersionConsumer> _logger;
		private readonly IVersionProvider _versionProvider;
		private readonly IMapper _mapper;

		/// <summary>
		/// Initializes a new instance of the <see cref="VersionConsumer"/> class.
		/// </summary>
		/// <param name="logger">The logger.</param>
		/// <param name="versionProvider">The version provider.</param>
		/// <param name="mapper">The mapper.</param>
		/// <exception cref="ArgumentNullException"></exception>
		public VersionConsumer(ILogger<VersionConsumer> logger, IVersionProvider versionProvider, IMapper mapper)
		{
			_logger = logger ?? throw new ArgumentNullException(nameof(logger));
			_versionProvider = versionProvider ?? throw new ArgumentNullException(nameof(versionProvider));
			_mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
		}

		/// <inheritdoc />
		public async Task Consume(ConsumeContext<ISendVersionCommand> context)
		{
			// A null message produces no version fact.
			if (context?.Message == null)
			{
				return;
			}

			_logger.LogDebug("Received version request");

			// The version is published as a fact to every subscriber, not sent back only to the
			// sender.
			await context.Publish<IVersionFact>(_mapper.Map<IVersionFact>(_versionProvider.GetVersion()));
		}
	}
}
