using System;
using System.Threading.Tasks;
using MassTransit;
using Microsoft.Extensions.Logging;

namespace Ixdalin.MessageBroker.Integration.Observers
{
    /// <summary>
    ///     Observer of consumed messages.
    /// </summary>
    /// <seealso cref="IConsumeObserver" />
    internal sealed class ConsumeObserver : IConsumeObserver
    {
        private readonly ILogger<ConsumeObserver> _logger;

        /// <summary>
        ///     Initializes a new instance of the <see cref="ConsumeObserver" /> class.
        /// </summary>
        /// <param name="logger">The logger instance.</param>
        /// <exception cref="ArgumentNullException">logger</exception>
        public ConsumeObserver(ILogger<ConsumeObserver> logger)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        /// <summary>
        ///     Called before a message is dispatched to any consumers.
        /// </summary>
        public Task PreConsume<T>(ConsumeContext<T> context) where T : class
        {
            _logger.LogDebug("{CorrelationId} Consuming {MessageType}", context.CorrelationId, typeof(T).Name);
            return Task.CompletedTask;
        }

        /// <summary>
        ///     Called after the message has been dispatched to all consumers.
        /// </summary>
        public Task PostConsume<T>(ConsumeContext<T> context) where T : class
        {
            return Task.CompletedTask;
        }

        /// <summary>
        ///     Called after the message has been dispatched to all consumers when one or more consumers faulted.
        /// </summary>
        public Task ConsumeFault<T>(ConsumeContext<T> context, Exception exception) where T : class
        {
            // The fault is only logged; the retry policy and error queue of the bus take it from here.
            _logger.LogError(exception, "{CorrelationId} Failed to consume {MessageType}", context.CorrelationId, typeof(T).Name);
            return Task.CompletedTask;
        }
    }
}
