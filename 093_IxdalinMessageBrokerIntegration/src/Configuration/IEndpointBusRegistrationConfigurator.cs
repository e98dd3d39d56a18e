using System;
using MassTransit;

namespace Ixdalin.MessageBroker.Integration.Configuration
{
    /// <summary>
    /// The endpoint bus registration configurator interface.
    /// </summary>
    public interface IEndpointBusRegistrationConfigurator
    {
        /// <summary>
        /// Connects a receive endpoint using the next available transport address.
        /// </summary>
        /// <param name="action">The receive endpoint configure action.</param>
        void ReceiveEndpoint(Action<IReceiveEndpointConfigurator> action);

        /// <summary>
        /// Connects a receive endpoint to the specified queue name.
        /// </summary>
        /// <param name="queueName">The receive endpoint queue name.</param>
        /// <param name="action">The receive endpoint configure action.</param>
        void ReceiveEndpoint(string queueName, Action<IReceiveEndpointConfigurator> action);
    }
}
