using System;
using Ixdalin.VALVOZA.Domain.AggregatesModel.ConfigurationAggregate;

namespace Ixdalin.VALVOZA.Domain.Events.Changes
{
    /// <summary>
    /// A domain event used when a <see cref="Configuration">Configuration</see> has been modified.
    /// </summary>
    public sealed class ConfigurationChangedDomainEvent : EntityChangedDomainEvent
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="configuration">Entity</param>
        /// <param name="action">Entity's action</param>
        public ConfigurationChangedDomainEvent(Configuration configuration, EntityActions action)
            : base(action)
        {
            // Validations
            if (configuration == null)
                throw new ArgumentNullException(nameof(configuration));

            // Set only after the null check, so the event can never carry a missing configuration;
            // the action has already been recorded by the base class and cannot change afterwards.
            Configuration = configuration;
        }

        /// <summary>
        /// Gets the underlying <see cref="Configuration">Configuration</see> entity.
        /// </summary>
        public Configuration Configuration { get; }
    }
}
