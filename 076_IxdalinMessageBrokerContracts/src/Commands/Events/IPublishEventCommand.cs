using System;

using Bond;
using Ixdalin.MessageBroker.Contracts.Payloads;


namespace Ixdalin.MessageBroker.Contracts.Commands.Events
{
    /// <summary>
    /// Command to publish a common event specification.
    /// </summary>    
    [Obsolete("This interface is obsolete and will be removed on the next release of AMS. The replacement for this interface is the sealed class 'PublishEventCommand'")]
    public interface IPublishEventCommand : ICommand
    {
        /// <summary>
        /// Gets the common event specification.
        /// </summary>
        EventSpecification EventSpecification { get; }
    }
}
