using System;
using System.Threading;
using System.Threading.Tasks;

namespace Ixdalin.Ace.Core.Policies
{
    /// <summary>
    /// Resiliency function for AMS client components.
    /// </summary>
    public interface IRetryPolicy
    {
        /// <summary>
        /// Calls an action, until it no longer fails.
        /// </summary>
        /// <param name="action">The action to perform.</param>
        /// <param name="onRetry">An action to perform for the log, called each time a retry is performed with the exception of the failed attempt.</param>
        /// <param name="cancellationToken">Stop trying.</param>
        void Execute(Action action, Action<Exception> onRetry, CancellationToken cancellationToken);
        
        /// <summary>
        /// Calls an action, until it no longer fails.
        /// </summary>
        /// <param name="action">The action to perform.</param>
        /// <param name="onRetry">An action to perform for the log, called each time a retry is performed with the exception of the failed attempt.</param>
        /// <param name="cancellationToken">Stop trying.</param>
        Task ExecuteAsync(Func<Task> action, Action<Exception> onRetry, CancellationToken cancellationToken);
    }
}
