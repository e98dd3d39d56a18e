using MassTransit;
using MassTransit.Configuration;

namespace Ixdalin.MessageBroker.Integration.Filters
{
    /// <summary>
    ///     Adds the expired message filter to the pipe of every message type that a consumer of the configurator takes.
    /// </summary>
    internal class MessageExpiredFilterConfigurationObserver : ConfigurationObserver, IMessageConfigurationObserver
    {
        public MessageExpiredFilterConfigurationObserver(IConsumePipeConfigurator configurator)
            : base(configurator)
        {
            Connect(this);
        }

        public void MessageConfigured<TMessage>(IConsumePipeConfigurator configurator) where TMessage : class
        {
            configurator.AddPipeSpecification(new MessageExpiredFilterPipeSpecification<TMessage>());
        }
    }
}
