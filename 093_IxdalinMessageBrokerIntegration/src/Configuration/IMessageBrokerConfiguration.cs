using MassTransit;

namespace Ixdalin.MessageBroker.Integration.Configuration
{
    /// <summary>
    /// The message broker configuration interface: what a service adds to the bus.
    /// </summary>
    public interface IMessageBrokerConfiguration
    {
        /// <summary>
        /// Registers consumers and request clients in the container.
        /// </summary>
        /// <param name="config">The bus registration configurator.</param>
        void ConfigureContainer(IBusRegistrationConfigurator config);

        /// <summary>
        /// Configures the receive endpoints when the bus is built.
        /// </summary>
        /// <param name="context">The registration context.</param>
        /// <param name="config">The RabbitMQ configurator.</param>
        void ConfigureEndpoints(IRegistrationContext context, IRabbitMqBusFactoryConfigurator config);

        /// <summary>
        /// Connects receive endpoints to the running bus once the application has started.
        /// </summary>
        /// <param name="context">The registration context.</param>
        /// <param name="config">The endpoint bus registration configurator.</param>
        void ConfigureRuntimeEndpoints(IRegistrationContext context, IEndpointBusRegistrationConfigurator config);
    }
}
