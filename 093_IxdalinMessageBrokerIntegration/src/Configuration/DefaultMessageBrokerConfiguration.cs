using System;

using Ixdalin.MessageBroker.Contracts.RequestResponse.Authorization;
using Ixdalin.MessageBroker.Integration.Filters;

using MassTransit;

namespace Ixdalin.MessageBroker.Integration.Configuration
{
    /// <summary>
    /// The default message broker configuration.
    /// </summary>
    /// <seealso cref="IMessageBrokerConfiguration" />
    internal sealed class DefaultMessageBrokerConfiguration : IMessageBrokerConfiguration
    {
        /// <summary>
        /// Configures the container.
        /// </summary>
        /// <param name="config">The bus registration configurator.</param>
        public void ConfigureContainer(IBusRegistrationConfigurator config)
        {
            if (config == null)
            {
                throw new ArgumentNullException(nameof(config));
            }

            // Requests sent through this client fail after 30 seconds if no authorization response
            // comes back, instead of waiting indefinitely.
            config.AddRequestClient<IUserAuthorizationRequest>(TimeSpan.FromSeconds(30));
        }

        /// <summary>
        /// Configures the endpoints.
        /// </summary>
        /// <param name="context">The registration context.</param>
        /// <param name="config">The RabbitMQ configurator.</param>
        public void ConfigureEndpoints(IRegistrationContext context, IRabbitMqBusFactoryConfigurator config)
        {
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }
            
            if (config == null)
            {
                throw new ArgumentNullException(nameof(config));
            }

            // This applies to the whole bus, so expired messages are filtered on every receive
            // endpoint, not only on endpoints this class configures.
            config.UseExpiredMessageFilter();
        }

        /// <summary>
        /// Configures the receive endpoints during bus startup runtime.
        /// </summary>
        /// <param name="context">The bus registration context.</param>
        /// <param name="config">The endpoint bus registration configurator.</param>
        public void ConfigureRuntimeEndpoints(IRegistrationContext context, IEndpointBusRegistrationConfigurator config)
        {
        }
    }
}
