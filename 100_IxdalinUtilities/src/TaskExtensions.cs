using Ixdalin.Infrastructure.ArgumentGuard;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Ixdalin.Utilities
{
    public static class TaskExtensions
    {
        /// <summary>
        /// Wrapper for any task to make it cancel-able by timeout.
        /// </summary>
        /// <typeparam name="T">The result type of the initial task.</typeparam>
        /// <param name="task">The task.</param>
        /// <param name="timeout">The timeout.</param>
        /// <param name="cancellationToken">The token.</param>
        /// <exception cref="System.TimeoutException"></exception>
        public static async Task<T> WithTimeout<T>(this Task<T> task, TimeSpan timeout, CancellationToken? cancellationToken = default)
        {
            ArgumentGuard.VerifyNullObject(task, nameof(task));

            // A timeout leaves the original task running; it is only no longer awaited here.
            if (!await task.WaitAsync(timeout, cancellationToken ?? CancellationToken.None).ConfigureAwait(false))
            {
                throw new TimeoutException($"A maximum of {timeout} elapsed");
            }

            // The task has already completed, so this await only unwraps its result or rethrows
            // its exception.
            return await task;
        }

        /// <summary>
        /// Wrapper for any task to make it cancel-able by timeout.
        /// </summary>
        /// <param name="task">The task.</param>
        /// <param name="timeout">The timeout.</param>
        /// <param name="cancellationToken">The token.</param>
        /// <exception cref="System.TimeoutException"></exception>
        public static async Task WithTimeout(this Task task, TimeSpan timeout, CancellationToken? cancellationToken = default)
        {
            ArgumentGuard.VerifyNullObject(task, nameof(task));

            if (!await task.WaitAsync(timeout, cancellationToken ?? CancellationToken.None).ConfigureAwait(false))
            {
                throw new TimeoutException($"A maximum of {timeout} elapsed");
            }

            await task;
        }

        /// <summary>
        /// Asynchronously waits for the task to complete, or for the cancellation of the task or the provided cancellation token.
        /// </summary>
        /// <param name="task">The task.</param>
        /// <param name="timeout">The timeout.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        public static async Task<bool> WaitAsync(this Task task, TimeSpan timeout, CancellationToken cancellationToken)
        {
            // Cancelling the token cancels the delay, which then wins WhenAny and throws on the
            // await below.
            var timeoutTask = Task.Delay(timeout, cancellationToken);
            var taskOrTimeoutTask = await Task.WhenAny(task, timeoutTask).ConfigureAwait(false);

            // If both finish together, WhenAny returns whichever it saw first, so a task that just
            // completed can still count as a timeout.
            if (task == taskOrTimeoutTask)
            {
                return true;
            }

            // Awaiting the timeout task surfaces TaskCanceledException when cancellation, not the
            // timeout, ended the wait.
            await timeoutTask;
            return false;
        }
    }
}
