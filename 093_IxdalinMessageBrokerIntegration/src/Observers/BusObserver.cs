using System;
using System.Threading.Tasks;
using MassTransit;
using Microsoft.Extensions.Logging;

namespace Ixdalin.MessageBroker.Integration.Observers
{
    /// <summary>
    ///     Observer of RabbitMQ bus.
    /// </summary>
    /// <seealso cref="IBusObserver" />
    /// <seealso cref="IMessageBrokerStateProvider" />
    internal sealed class BusObserver : IBusObserver, IMessageBrokerStateProvider
    {
        private readonly ILogger<BusObserver> _logger;

        /// <summary>
        ///     Initializes a new instance of the <see cref="BusObserver" /> class.
        /// </summary>
        /// <param name="logger">Logger instance.</param>
        /// <exception cref="ArgumentNullException">logger</exception>
        public BusObserver(ILogger<BusObserver> logger)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            // The bus counts as not ready until PostStart runs.
            IsBusReady = false;
        }

        /// <summary>
        ///     Invoked if the bus fails to create.
        /// </summary>
        /// <param name="exception"></param>
        public void CreateFaulted(Exception exception)
        {
            // A bus that fails to create can never be published to.
            IsBusReady = false;
            _logger.LogError(exception, "Failed to create message broker bus");
        }

        /// <summary>
        ///     Invoked after the bus is created.
        /// </summary>
        /// <param name="bus"></param>
        public void PostCreate(IBus bus)
        {
            _logger.LogDebug("Message broker bus created successfully. Using address: {address}", bus.Address);
        }

        /// <summary>
        ///     Invoked before the bus starts.
        /// </summary>
        /// <param name="bus"></param>
        public Task PreStart(IBus bus)
        {
            _logger.LogDebug("Message broker bus starting ...");
            return Task.CompletedTask;
        }

        /// <summary>
        ///     Invoked after the bus successfully starts.
        /// </summary>
        /// <param name="bus"></param>
        /// <param name="busReady"></param>
        public Task PostStart(IBus bus, Task<BusReady> busReady)
        {
            // This is the only place the flag becomes true, so a bus that faults at start stays
            // not ready.
            IsBusReady = true;
            _logger.LogDebug("Message broker bus started");
            return Task.CompletedTask;
        }

        /// <summary>
        ///     Invoked if the bus fails to start.
        /// </summary>
        /// <param name="bus"></param>
        /// <param name="exception"></param>
        public Task StartFaulted(IBus bus, Exception exception)
        {
            // The flag is not changed here. It is still false from construction or from an earlier
            // stop.
            _logger.LogError(exception, "Message broker bus failed to start");
            return Task.CompletedTask;
        }

        /// <summary>
        ///     Invoked before the bus is stopped.
        /// </summary>
        /// <param name="bus"></param>
        public Task PreStop(IBus bus)
        {
            // Cleared before stopping, so publishes made during shutdown are rejected instead of
            // being attempted.
            IsBusReady = false;
            _logger.LogDebug("Message broker bus stopping ...");
            return Task.CompletedTask;
        }

        /// <summary>
        ///     Invoked after the bus is stopped.
        /// </summary>
        /// <param name="bus"></param>
        public Task PostStop(IBus bus)
        {
            _logger.LogDebug("Message broker bus stopped");
            return Task.CompletedTask;
        }

        /// <summary>
        ///     Invoked if the bus fails to stop.
        /// </summary>
        /// <param name="bus"></param>
        /// <param name="exception"></param>
        public Task StopFaulted(IBus bus, Exception exception)
        {
            _logger.LogError(exception, "Message broker bus failed to stop");
            return Task.CompletedTask;
        }

        /// <summary>
        ///     Is the RabbitMQ bus ready.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is bus ready; otherwise, <c>false</c>.
        /// </value>
        public bool IsBusReady { get; private set; }
    }
}
