using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using Ixdalin.MessageBroker.Integration.Configuration;

using MassTransit;

using Microsoft.Extensions.Hosting;

namespace Ixdalin.MessageBroker.Integration.Services
{
    /// <summary>
    /// A hosted message broker service that manages the connection state whether to start the consumers when the application starts initially.
    /// </summary>
    /// <seealso cref="IHostedService" />
    internal sealed class StartConsumersWhenApplicationStarted : IHostedService, IDisposable
    {
        // The bus control.
        private readonly IBusControl _busControl;

        // The bus registration context.
        private readonly IBusRegistrationContext _context;

        // The callback registration.
        private readonly CancellationTokenRegistration _callbackRegistration;

        // The message broker configurations.
        private readonly IEnumerable<IMessageBrokerConfiguration> _configurations;

        /// <summary>
        /// Initializes a new instance of the <see cref="StartConsumersWhenApplicationStarted"/> class.
        /// </summary>
        /// <param name="busControl">The bus control.</param>
        /// <param name="context">The bus registration context.</param>
        /// <param name="messageBrokerConfigurations">The message broker configurations.</param>
        /// <param name="hostAppLifetime">The host application lifetime.</param>
        public StartConsumersWhenApplicationStarted(
            IBusControl busControl,
            IBusRegistrationContext context,
            IEnumerable<IMessageBrokerConfiguration> messageBrokerConfigurations,
            IHostApplicationLifetime hostAppLifetime)
        {
            _busControl = busControl ?? throw new ArgumentNullException(nameof(busControl));
            _context = context ?? throw new ArgumentNullException(nameof(context));
            _configurations = messageBrokerConfigurations ?? throw new ArgumentNullException(nameof(messageBrokerConfigurations));

            if (hostAppLifetime == null)
            {
                throw new ArgumentNullException(nameof(hostAppLifetime));
            }

            // The started token is subscribed in the constructor, not in StartAsync, so this
            // instance has to be created before the host signals that the application has started.
            // If the token is already cancelled, Register runs the callback immediately on this
            // thread.
            _callbackRegistration = hostAppLifetime.ApplicationStarted.Register(Callback);
        }

        /// <summary>
        /// Disposes resources allocated by this instance of <see cref="StartConsumersWhenApplicationStarted"/>.
        /// </summary>
        public void Dispose()
        {
            // Disposing the registration keeps the callback from running if the started token is
            // cancelled after this service is disposed.
            _callbackRegistration.Dispose();
        }

        /// <summary>
        /// Triggered when the application host is ready to start the service.
        /// </summary>
        /// <param name="cancellationToken">Indicates that the start process has been aborted.</param>
        public Task StartAsync(CancellationToken cancellationToken)
        {
            // Nothing happens here, because receive endpoints are connected only once the
            // application-started signal fires, not when the hosted service starts.
            return Task.CompletedTask;
        }

        /// <summary>
        /// Triggered when the application host is performing a graceful shutdown.
        /// </summary>
        /// <param name="cancellationToken">Indicates that the shutdown process should no longer be graceful.</param>
        public Task StopAsync(CancellationToken cancellationToken)
        {
            // Nothing is disconnected here; the endpoints this service connected are left to the
            // bus's own shutdown.
            return Task.CompletedTask;
        }

        /// <summary>
        /// This runs on the thread that cancels the started token, so an exception from any
        /// configuration propagates to that caller and the remaining configurations are skipped.
        /// </summary>
        private void Callback()
        {
            // One configurator instance is shared by all configurations, and each endpoint it
            // connects is added to the running bus immediately.
            var configurator = new EndpointRegistrationConfigurator(_busControl);

            // Configurations are applied in the order the container resolves them; an empty
            // collection connects no endpoints.
            foreach (IMessageBrokerConfiguration config in _configurations)
            {
                config.ConfigureRuntimeEndpoints(_context, configurator);
            }
        }
    }
}
