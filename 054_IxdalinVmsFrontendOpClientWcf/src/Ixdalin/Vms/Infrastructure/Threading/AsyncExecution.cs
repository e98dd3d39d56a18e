// Begin/End execution of work on worker threads, at most a given number at a time.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Ixdalin.Vms.Infrastructure.Threading.Async
{
    public interface IAsyncExecutionResult<T> : IAsyncResult
    {
        Task<T> Task { get; }
    }

    public class AsyncExecution
    {
        private readonly SemaphoreSlim slots;

        public AsyncExecution(string name, int maxParallelExecutions)
        {
            Name = name;
            slots = new SemaphoreSlim(Math.Max(1, maxParallelExecutions));
        }

        public string Name { get; }

        public IAsyncExecutionResult<T> BeginAsyncExecution<T>(Func<T> function, AsyncCallback callback, object state)
        {
            if (function == null)
            {
                throw new ArgumentNullException(nameof(function));
            }

            var result = new ExecutionResult<T>(state);
            System.Threading.Tasks.Task.Run(async () =>
            {
                await slots.WaitAsync().ConfigureAwait(false);
                try
                {
                    result.Completion.SetResult(function());
                }
                catch (Exception ex)
                {
                    result.Completion.SetException(ex);
                }
                finally
                {
                    slots.Release();
                }

                callback?.Invoke(result);
            });
            return result;
        }

        /// <summary>Waits for the execution and returns its result or throws its exception.</summary>
        public T EndAsyncExecution<T>(IAsyncExecutionResult<T> result)
        {
            if (result == null)
            {
                throw new ArgumentNullException(nameof(result));
            }

            return result.Task.GetAwaiter().GetResult();
        }

        private sealed class ExecutionResult<T> : IAsyncExecutionResult<T>
        {
            public ExecutionResult(object state)
            {
                AsyncState = state;
            }

            public TaskCompletionSource<T> Completion { get; } = new TaskCompletionSource<T>();

            public Task<T> Task => Completion.Task;

            public object AsyncState { get; }

            public WaitHandle AsyncWaitHandle => ((IAsyncResult)Completion.Task).AsyncWaitHandle;

            public bool CompletedSynchronously => false;

            public bool IsCompleted => Completion.Task.IsCompleted;
        }
    }
}
