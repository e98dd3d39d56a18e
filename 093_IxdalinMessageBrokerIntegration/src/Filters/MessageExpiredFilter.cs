using System;
using System.Threading.Tasks;
using MassTransit;

namespace Ixdalin.MessageBroker.Integration.Filters
{
    /// <summary>
    ///     The message expired filter: drops a message whose time to live has passed before it is consumed
    ///     (a request whose requester has stopped waiting).
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <seealso cref="IFilter{ConsumeContext{T}}" />
    internal class MessageExpiredFilter<T> : IFilter<ConsumeContext<T>> where T : class
    {
        /// <summary>
        ///     Adds the message filter to the ProbeContext.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <exception cref="ArgumentNullException">context</exception>
        public void Probe(ProbeContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }

            context.CreateFilterScope("messageExpiredFilter");
        }

        /// <summary>
        ///     Passes the message on unless it has expired.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="next">Filter's next pipe, for connecting to the message's destination.</param>
        /// <exception cref="ArgumentNullException">context or next</exception>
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

            // Messages without an expiration time always pass.
            if (!context.ExpirationTime.HasValue || context.ExpirationTime.Value > DateTime.UtcNow)
            {
                await next.Send(context);
            }
        }
    }
}
