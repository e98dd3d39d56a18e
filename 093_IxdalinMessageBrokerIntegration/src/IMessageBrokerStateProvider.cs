namespace Ixdalin.MessageBroker.Integration
{
    /// <summary>
    /// The message broker state provider interface.
    /// </summary>
    public interface IMessageBrokerStateProvider
    {
        /// <summary>
        /// Gets a value indicating whether the bus is ready.
        /// </summary>
        /// <value>true if the bus is ready; otherwise false.</value>
        bool IsBusReady { get; }
    }
}
