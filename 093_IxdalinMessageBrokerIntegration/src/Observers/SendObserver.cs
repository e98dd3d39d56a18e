using System;
using System.Threading.Tasks;
using Ixdalin.MessageBroker.Integration.Exceptions;
using MassTransit;
using Microsoft.Extensions.Logging;

namespace Ixdalin.MessageBroker.Integration.Observers
{
    /// <summary>
    ///     Send observer
    /// </summary>
    /// <seealso cref="ISendObserver" />
    internal sealed class SendObserver : ISendObserver
    {
        private readonly ILogger<SendObserver> _logger;
        private readonly IMessageBrokerStateProvider _stateProvider;

        /// <summary>
        ///     Initializes a new instance of the <see cref="SendObserver" /> class.
        /// </summary>
        /// <param name="logger">The logger instance.</param>
        /// <param name="provider">The message broker state provider.</param>
        /// <exception cref="ArgumentNullException">logger or provider</exception>
        public SendObserver(ILogger<SendObserver> logger, IMessageBrokerStateProvider provider)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _stateProvider = provider ?? throw new ArgumentNullException(nameof(provider));
        }

        /// <summary>
        ///     Gives an outgoing message a correlation id, so that the consumers' log lines can be
        ///     followed through one conversation.
        /// </summary>
        /// <param name="context">The context of the message being sent or published.</param>
        public static void ConfigureContext(SendContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }

            context.CorrelationId ??= context.ConversationId ?? NewId.NextGuid();
        }

        /// <summary>
        ///     Called before a message is sent.
        /// </summary>
        /// <exception cref="MessageBrokerNotReadyException"></exception>
        public Task PreSend<T>(SendContext<T> context) where T : class
        {
            // As for publishing, nothing is sent while the bus is not ready.
            if (!_stateProvider.IsBusReady)
            {
                throw new MessageBrokerNotReadyException();
            }

            ConfigureContext(context);

            return Task.CompletedTask;
        }

        /// <summary>
        ///     Called after the message has been sent.
        /// </summary>
        public Task PostSend<T>(SendContext<T> context) where T : class
        {
            return Task.CompletedTask;
        }

        /// <summary>
        ///     Called when sending the message failed.
        /// </summary>
        public Task SendFault<T>(SendContext<T> context, Exception exception) where T : class
        {
            // The fault is only logged. The original exception still reaches the sender.
            _logger.LogError(exception, "Failed to send message");
            return Task.CompletedTask;
        }
    }
}
