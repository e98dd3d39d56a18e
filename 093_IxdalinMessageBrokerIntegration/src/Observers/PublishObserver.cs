using System;
using System.Threading.Tasks;
using Ixdalin.MessageBroker.Integration.Exceptions;
using MassTransit;
using Microsoft.Extensions.Logging;

namespace Ixdalin.MessageBroker.Integration.Observers
{
    /// <summary>
    ///     Publish observer
    /// </summary>
    /// <seealso cref="IPublishObserver" />
    internal sealed class PublishObserver : IPublishObserver
    {
        private readonly ILogger<PublishObserver> _logger;
        private readonly IMessageBrokerStateProvider _stateProvider;

        /// <summary>
        ///     Initializes a new instance of the <see cref="PublishObserver" /> class.
        /// </summary>
        /// <param name="logger">The logger instance.</param>
        /// <param name="provider">The message broker state provider.</param>
        /// <exception cref="ArgumentNullException">
        ///     logger
        ///     or
        ///     provider
        /// </exception>
        public PublishObserver(ILogger<PublishObserver> logger, IMessageBrokerStateProvider provider)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _stateProvider = provider ?? throw new ArgumentNullException(nameof(provider));
        }

        /// <summary>
        /// Called before a message is sent.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="context">The context of the message being sent.</param>
        /// <exception cref="MessageBrokerNotReadyException"></exception>
        /// <returns>
        /// A task that represents the work to be performed before the message is sent.
        /// </returns>
        public Task PrePublish<T>(PublishContext<T> context) where T : class
        {
            // The exception propagates out of the publish call, so nothing is sent while the bus
            // is not ready.
            if (!_stateProvider.IsBusReady)
            {
                throw new MessageBrokerNotReadyException();
            }


            // Publish contexts get the same setup as sent messages through this shared helper.
            SendObserver.ConfigureContext(context);

            return Task.CompletedTask;
        }

        /// <summary>
        /// Called after the message has been sent. This method is not run if the message was
        /// not actually sent because some failure occurred. The <see cref="M:MassTransit.IPipeContextObserver`1.PrePublish(`0)" />
        /// method will have been called, so matching pairs of methods can be correlated and metrics
        /// captured.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="context">The context of the message being sent.</param>
        /// <returns>
        /// A task that represents the work to be performed after the message has been sent.
        /// </returns>
        public Task PostPublish<T>(PublishContext<T> context) where T : class
        {
            // Nothing is done after a successful publish.
            return Task.CompletedTask;
        }

        /// <summary>
        /// Called after the message has been sent. This method is not run if the message was
        /// not actually sent because some failure occurred. The <see cref="M:MassTransit.IPipeContextObserver`1.PrePublish(`0)" />
        /// method will have been called, so matching pairs of methods can be correlated and metrics
        /// captured.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="context">The context of the message being sent.</param>
        /// <param name="exception">Publish exception</param>
        /// <returns>
        /// A task that represents the work to be performed after the message has been sent.
        /// </returns>
        public Task PublishFault<T>(PublishContext<T> context, Exception exception) where T : class
        {
            // The fault is only logged. The original exception still reaches the publisher.
            _logger.LogError(exception, "Failed to publish message");
            return Task.CompletedTask;
        }
    }
}
