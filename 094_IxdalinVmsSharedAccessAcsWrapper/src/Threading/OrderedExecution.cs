using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using log4net;

namespace Ixdalin.Vms.Infrastructure.Threading.Utilities
{
    /// <summary>
    /// Runs the added actions one after another, in the order they were added, on a worker thread
    /// of its own; an action that throws is logged and the next one runs.
    /// </summary>
    public sealed class OrderedExecution : IDisposable
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(OrderedExecution));
        private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        private readonly CancellationTokenSource cts = new CancellationTokenSource();
        private readonly string name;

        public OrderedExecution(string name)
        {
            this.name = name;
            new Thread(Run) { IsBackground = true, Name = name }.Start();
        }

        public void Add(Action action)
        {
            try
            {
                if (!cts.IsCancellationRequested)
                {
                    queue.Add(action);
                }
            }
            catch (InvalidOperationException)
            {
                // Disposed meanwhile: the action is dropped like those canceled.
            }
        }

        public void Add<T>(Action<T> action, T argument)
        {
            Add(() => action(argument));
        }

        /// <summary>
        /// Drops the actions not yet run and runs no further one.
        /// </summary>
        public void Cancel()
        {
            cts.Cancel();
        }

        /// <summary>
        /// Takes no further action; those already added still run unless canceled.
        /// </summary>
        public void Dispose()
        {
            queue.CompleteAdding();
        }

        private void Run()
        {
            try
            {
                foreach (var action in queue.GetConsumingEnumerable(cts.Token))
                {
                    try
                    {
                        action();
                    }
                    catch (Exception ex)
                    {
                        Logger.ErrorFormat("Ordered execution '{0}' | Action failed: {1}", name, ex);
                    }
                }
            }
            catch (OperationCanceledException)
            {
            }
        }
    }
}

namespace Ixdalin.Vms.Infrastructure.Threading.Async
{
    public static class TaskCancellationExtensions
    {
        /// <summary>
        /// Waits for the task, or throws <see cref="OperationCanceledException"/> as soon as the token
        /// is canceled (the task itself runs on).
        /// </summary>
        public static async Task<T> WithCancellationAsync<T>(this Task<T> task, CancellationToken cancellationToken)
        {
            var canceled = new TaskCompletionSource<bool>();
            using (cancellationToken.Register(() => canceled.TrySetResult(true)))
            {
                if (task != await Task.WhenAny(task, canceled.Task).ConfigureAwait(false))
                {
                    throw new OperationCanceledException(cancellationToken);
                }
            }
            return await task.ConfigureAwait(false);
        }
    }
}
