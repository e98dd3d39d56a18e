using System;
using Ixdalin.MessageBroker.Integration.Filters;
using MassTransit;

namespace Ixdalin.MessageBroker.Integration
{
    /// <summary>
    ///     This class provides an extension method to add message filter to <seealso cref="IConsumePipeConfigurator" />.
    /// </summary>
    public static class MessageFilterConfigurationExtensions
    {
        /// <summary>
        ///     Uses the domain message filter.
        /// </summary>
        /// <param name="configurator">The consume pipe configurator.</param>
        /// <param name="domainId">The domain identifier.</param>
        /// <exception cref="ArgumentNullException">configurator</exception>
        public static void UseDomainMessageFilter(this IConsumePipeConfigurator configurator, string domainId)
        {
            if (configurator == null)
            {
                throw new ArgumentNullException(nameof(configurator));
            }

            if (string.IsNullOrEmpty(domainId))
            {
                throw new ArgumentNullException(nameof(domainId));
            }

            // The instance is not kept. Constructing it is all that is needed here.
            new MessageDomainFilterConfigurationObserver(configurator, domainId);
        }

        /// <summary>
        ///     Uses the expired message filter.
        /// </summary>
        /// <param name="configurator">The consume pipe configurator.</param>
        /// <exception cref="ArgumentNullException">configurator</exception>
        public static void UseExpiredMessageFilter(this IConsumePipeConfigurator configurator)
        {
            if (configurator == null)
            {
                throw new ArgumentNullException(nameof(configurator));
            }

            new MessageExpiredFilterConfigurationObserver(configurator);
        }
    }
}
