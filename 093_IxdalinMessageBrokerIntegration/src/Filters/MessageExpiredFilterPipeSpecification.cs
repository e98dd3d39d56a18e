using System;
using System.Collections.Generic;

using MassTransit;
using MassTransit.Configuration;

namespace Ixdalin.MessageBroker.Integration.Filters
{
    /// <summary>
    /// The message expired filter pipe specification.
    /// </summary>
    /// <seealso cref="IPipeSpecification{T}" />
    internal class MessageExpiredFilterPipeSpecification<T> : IPipeSpecification<ConsumeContext<T>> where T : class
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageExpiredFilterPipeSpecification{T}"/> class.
        /// </summary>
        public MessageExpiredFilterPipeSpecification()
        {
        }

        /// <summary>
        /// The apply.
        /// </summary>
        /// <param name="builder">
        /// The builder.
        /// </param>
        public void Apply(IPipeBuilder<ConsumeContext<T>> builder)
        {
            // Null is rejected here so a bad builder fails during pipe configuration, not while
            // messages are being consumed.
            if (builder == null)
            {
                throw new ArgumentNullException(nameof(builder));
            }

            // The filter needs no settings, so every pipe built from this specification gets an
            // identical expired-message filter.
            builder.AddFilter(new MessageExpiredFilter<T>());
        }

        /// <summary>
        /// The validate this instance of <see cref="MessageExpiredFilterPipeSpecification{T}"/>.
        /// </summary>
        /// <returns>Returns a collection of validation results.</returns>
        public IEnumerable<ValidationResult> Validate()
        {
            // With no constructor arguments there is nothing to validate, so this always yields an
            // empty result.
            yield break;
        }
    }
}
