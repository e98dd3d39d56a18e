/*
 * Holds consumer limits that DefaultMessageBrokerConstraints exposes.
 */
namespace Ixdalin.MessageBroker.Integration
{
    public static class Constants
    {
        public const int ConsumerConcurrencyLimit = 50;
        /// <summary>
        /// Declared as ushort; widened implicitly to int by PrefetchCount.
        /// </summary>
        public const ushort ConsumerPrefetch = 50;
    }
}
