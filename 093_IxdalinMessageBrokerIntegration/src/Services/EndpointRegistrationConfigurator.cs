using System;

using Ixdalin.MessageBroker.Integration.Configuration;

using MassTransit;

namespace Ixdalin.MessageBroker.Integration.Services
{
    /// <summary>
    /// The endpoint registration configurator.
    /// </summary>
    internal sealed class EndpointRegistrationConfigurator : IEndpointBusRegistrationConfigurator
    {
        // The bus control.
        private readonly IBusControl _busControl;

        /// <summary>
        /// Initializes a new instance of the <see cref="EndpointRegistrationConfigurator"/> class.
        /// </summary>
        /// <param name="busControl">The bus control.</param>
        /// <exception cref="System.ArgumentNullException">busControl</exception>
        public EndpointRegistrationConfigurator(IBusControl busControl)
        {
            _busControl = busControl ?? throw new ArgumentNullException(nameof(busControl));
        }

        /// <summary>
        /// Connects a receive endpoint using the next available transport address.
        /// </summary>
        /// <param name="action">The receive endpoint configure action.</param>
        public void ReceiveEndpoint(Action<IReceiveEndpointConfigurator> action)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            // The endpoint is connected to an already running bus; the wrapping lambda only
            // forwards the caller's configure action.
            _busControl.ConnectReceiveEndpoint((c) =>
            {
                action(c);
            });
        }

        /// <summary>
        /// Connects a receive endpoint to the specified queue name.
        /// </summary>
        /// <param name="queueName">The receive endpoint queue name.</param>
        /// <param name="action">The receive endpoint configure action.</param>
        public void ReceiveEndpoint(string queueName, Action<IReceiveEndpointConfigurator> action)
        {
            // An empty queue name is rejected along with null, so callers who want a generated
            // address must use the overload that takes no name.
            if(String.IsNullOrEmpty(queueName))
            {
                throw new ArgumentNullException(nameof(queueName));
            }

            if(action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            _busControl.ConnectReceiveEndpoint(queueName, (c) =>
            {
                action(c);
            });
        }
    }
}
