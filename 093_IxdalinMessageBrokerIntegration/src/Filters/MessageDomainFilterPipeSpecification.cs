using System;
using System.Collections.Generic;

using MassTransit;
using MassTransit.Configuration;

namespace Ixdalin.MessageBroker.Integration.Filters
{
    /// <summary>
    /// The message domain filter pipe specification.
    /// </summary>
    /// <typeparam name="T">The consume context type.</typeparam>
    /// <seealso cref="IPipeSpecification{T}" />
    internal class MessageDomainFilterPipeSpecification<T> : IPipeSpecification<ConsumeContext<T>> where T : class
    {
        // The domain ID.
        private readonly string _domainId;

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageDomainFilterPipeSpecification{T}"/> class.
        /// </summary>
        /// <param name="domainId">The domain ID.</param>
        public MessageDomainFilterPipeSpecification(string domainId)
        {
            // An empty domain ID is rejected the same as null, so every filter built here carries
            // a non-empty domain to compare against.
            if (String.IsNullOrEmpty(domainId))
            {
                throw new ArgumentNullException(nameof(domainId));
            }

            _domainId = domainId;
        }

        /// <summary>
        /// The apply.
        /// </summary>
        /// <param name="builder">
        /// The builder.
        /// </param>
        public void Apply(IPipeBuilder<ConsumeContext<T>> builder)
        {
            if (builder == null)
            {
                throw new ArgumentNullException(nameof(builder));
            }

            // A new filter instance is added each time the pipe is built, all sharing the domain
            // ID captured at construction.
            builder.AddFilter(new MessageDomainFilter<T>(_domainId));
        }

        /// <summary>
        /// The validate this instance of <see cref="MessageDomainFilterPipeSpecification{T}"/>.
        /// </summary>
        /// <returns>Returns a collection of validation results.</returns>
        public IEnumerable<ValidationResult> Validate()
        {
            // There are no rules to check, because the constructor has already rejected an empty
            // domain ID.
            yield break;
        }
    }
}
