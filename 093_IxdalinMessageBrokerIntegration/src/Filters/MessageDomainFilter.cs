using System;
using System.Threading.Tasks;
using Ixdalin.MessageBroker.Contracts.RequestResponse;
using MassTransit;

namespace Ixdalin.MessageBroker.Integration.Filters
{
    /// <summary>
    ///     The message domain filter
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <seealso cref="IFilter{ConsumeContext{T}}" />
    internal class MessageDomainFilter<T> : IFilter<ConsumeContext<T>> where T : class
    {
        private readonly string _domainId;

        /// <summary>
        ///     Initializes a new instance of the <see cref="MessageDomainFilter{T}" /> class.
        /// </summary>
        /// <param name="domainId">The domain id.</param>
        /// <exception cref="ArgumentNullException">domainId</exception>
        public MessageDomainFilter(string domainId)
        {
            // An empty id is rejected too. This guarantees _domainId is never empty when compared.
            if (string.IsNullOrEmpty(domainId))
            {
                throw new ArgumentNullException(nameof(domainId));
            }

            _domainId = domainId;
        }

        /// <summary>
        ///     Adds the message filter to the ProbeContext, in a scope using <see cref="ProbeContext.CreateFilterScope" />
        /// </summary>
        /// <param name="context">The context.</param>
        /// <exception cref="ArgumentNullException">context</exception>
        public void Probe(ProbeContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }

            // This name is how the filter appears in the pipeline probe output.
            context.CreateFilterScope("messageDomainFilter");
        }

        /// <summary>
        ///     Sends the asynchronous.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="next">Filter's next pipe, for connecting to the message's destination.</param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException">
        ///     context
        ///     or
        ///     next
        /// </exception>
        public async Task Send(ConsumeContext<T> context, IPipe<ConsumeContext<T>> next)
        {
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }

            if (next == null)
            {
                throw new ArgumentNullException(nameof(next));
            }

            // Messages that don't implement IDomainSpecificRequest always pass. Domain specific
            // ones pass only on an exact, case-sensitive match, so a null DomainId never passes.
            if (!(context.Message is IDomainSpecificRequest specificRequest) ||
                specificRequest.DomainId == _domainId)
            {
                // When next is not called, the message is dropped silently. No consumer runs and
                // no error is raised.
                await next.Send(context);
            }
        }
    }
}
