/*
 * Runs a synchronous or asynchronous action and retries it after failures that at least one
 * configured predicate accepts. The retry limit can be -1, which means there is no limit. Each
 * Execute method keeps its own attempt counter, asks ShouldRetry after every failure, calls
 * onRetry, and then pauses for a length that the provider computes from that counter. The
 * cancellation token is checked before each attempt and can cut a pause short.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;


namespace Ixdalin.Ace.Core.Policies
{
    public class RetryPolicy : IRetryPolicy
    {
        private readonly int _maxRetry;
        private readonly List<Func<Exception, bool>> _retryStrategies;
        private readonly Func<int, TimeSpan> _pauseLengthProvider;

        public RetryPolicy(
            int maxRetry,
            IEnumerable<Func<Exception, bool>> retryStrategies,
            Func<int, TimeSpan> pauseLengthProvider)
        {
            // The only negative value accepted is -1, which means unlimited retries. A value of 0
            // means the first failure is rethrown.
            if (maxRetry < -1)
            {
                throw new ArgumentOutOfRangeException(nameof(maxRetry));
            }

            if (retryStrategies == null)
            {
                throw new ArgumentNullException(nameof(retryStrategies));
            }

            _maxRetry = maxRetry;
            _retryStrategies = retryStrategies.ToList();

            if (_retryStrategies.Count == 0)
            {
                throw new ArgumentException(nameof(retryStrategies));
            }

            _pauseLengthProvider = pauseLengthProvider ?? throw new ArgumentNullException(nameof(pauseLengthProvider));
        }

        public void Execute(Action action, Action<Exception> onRetry, CancellationToken cancellationToken)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            int retryCount = 0;

            // If the token is already cancelled, the loop exits without running the action and
            // without throwing.
            while (!cancellationToken.IsCancellationRequested)
            {
                try
                {
                    action();
                    break;
                }
                catch (Exception exception)
                {
                    // The pre-increment makes retryCount the number of failures so far. With
                    // maxRetry 2, the third failure gives 3 > 2, so it is rethrown.
                    if (!ShouldRetry(exception, ++retryCount))
                    {
                        throw;
                    }

                    onRetry?.Invoke(exception);
                }

                var pauseLength = _pauseLengthProvider(retryCount);

                // WaitOne returns true only if the token is signalled during the pause, and in
                // that case an OperationCanceledException is thrown instead of looping again.
                if (cancellationToken.WaitHandle.WaitOne(pauseLength))
                {
                    cancellationToken.ThrowIfCancellationRequested();
                }
            }
        }

        public async Task ExecuteAsync(Func<Task> action, Action<Exception> onRetry, CancellationToken cancellationToken)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            int retryCount = 0;

            while (!cancellationToken.IsCancellationRequested)
            {
                try
                {
                    await action();
                    break;
                }
                catch (Exception exception)
                {
                    if (!ShouldRetry(exception, ++retryCount))
                    {
                        throw;
                    }

                    onRetry?.Invoke(exception);
                }

                // Task.Delay is given the token, so cancelling during the pause throws rather than
                // returning silently.
                await Task.Delay(_pauseLengthProvider(retryCount), cancellationToken);
            }
        }

        private bool ShouldRetry(Exception exception, int retryCount)
        {
            // These exceptions are never retried, whatever the strategies say.
            if (exception is OperationCanceledException || exception is OutOfMemoryException || exception is StackOverflowException)
            {
                return false;
            }

            if (_maxRetry != -1 && retryCount > _maxRetry)
            {
                return false;
            }

            // A single strategy returning true is enough to retry.
            return _retryStrategies.Any(retryStrategy => retryStrategy(exception));
        }
    }
}
