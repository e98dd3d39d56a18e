using Bond;
using Ixdalin.MessageBroker.Contracts.Payloads;

namespace Ixdalin.MessageBroker.Contracts.Commands.Events
{
    /// <summary>
    /// Command to publish a common event specification.
    /// </summary>
    [Schema]
    public sealed class PublishEventCommand : ICommand
    {
        /// <summary>
        /// Gets or sets the common event specification.
        /// </summary>
        [Id(0)]
        public EventSpecification EventSpecification { get; set; }
    }
}
