using Ixdalin.MessageBroker.Integration.Options;

namespace Ixdalin.MessageBroker.Integration.Configuration
{
    /// <summary>
    /// The default message broker constraints.
    /// </summary>
    /// <seealso cref="IMessageBrokerConstraints" />
    internal sealed class DefaultMessageBrokerConstraints : IMessageBrokerConstraints
    {
        /// <summary>
        /// Gets the concurrency limit.
        /// </summary>
        /// <value>The concurrency limit.</value>
        public int ConcurrencyLimit => Constants.ConsumerConcurrencyLimit;

        /// <summary>
        /// Gets the prefetch count.
        /// </summary>
        /// <value>The prefetch count.</value>
        public int PrefetchCount => Constants.ConsumerPrefetch;
    }
}
