using MassTransit;
using MassTransit.Configuration;

namespace Ixdalin.MessageBroker.Integration.Filters
{
    /// <summary>
    ///     Adds the domain message filter to the pipe of every message type that a consumer of the configurator takes.
    /// </summary>
    internal class MessageDomainFilterConfigurationObserver : ConfigurationObserver, IMessageConfigurationObserver
    {
        private readonly string _domainId;

        public MessageDomainFilterConfigurationObserver(IConsumePipeConfigurator configurator, string domainId)
            : base(configurator)
        {
            _domainId = domainId;
            Connect(this);
        }

        public void MessageConfigured<TMessage>(IConsumePipeConfigurator configurator) where TMessage : class
        {
            configurator.AddPipeSpecification(new MessageDomainFilterPipeSpecification<TMessage>(_domainId));
        }
    }
}
