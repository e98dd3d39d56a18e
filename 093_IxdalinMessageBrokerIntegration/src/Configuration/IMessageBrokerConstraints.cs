namespace Ixdalin.MessageBroker.Integration.Configuration
{
    /// <summary>
    /// The message broker constraints interface.
    /// </summary>
    public interface IMessageBrokerConstraints
    {
        /// <summary>
        /// Gets the concurrency limit.
        /// </summary>
        /// <value>The concurrency limit.</value>
        int ConcurrencyLimit { get; }
        
        /// <summary>
        /// Gets the prefetch count.
        /// </summary>
        /// <value>The prefetch count.</value>
        int PrefetchCount { get; }
    }
}
