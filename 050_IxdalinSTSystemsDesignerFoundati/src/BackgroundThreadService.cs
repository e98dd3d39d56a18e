/*
 * Runs queued background operations one at a time on a single worker task and reports their
 * outcome on the dispatcher of the thread that built the service. Callers add work with
 * EnqueueOperation. The worker takes each item from a bounded blocking queue and runs its action.
 * It then calls the success or failure callback through that dispatcher. A null item is the stop
 * signal: Dispose queues it, then waits for the worker to drain everything ahead of it before the
 * queue is released.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace Ixdalin.ST.SystemsDesigner.Foundation.Imp
{
    public class BackgroundThreadService : IBackgroundThreadService
    {
        /// <summary>
        /// Bounded by the constructor's capacity, so Add blocks the enqueuing thread while that
        /// many operations are already waiting.
        /// </summary>
        private readonly BlockingCollection<BackgroundTask> _blockingCollection;
        private bool _disposed;
        private readonly Dispatcher _uiThreadDispatcher;
        private readonly Task _backgroundTask;

        public BackgroundThreadService(int boundedCapacity)
        {
            _blockingCollection = new BlockingCollection<BackgroundTask>(boundedCapacity);
            _backgroundTask = Task.Factory.StartNew(DoWork);
            // Captures the dispatcher of the constructing thread; callbacks and rethrown
            // exceptions are marshalled to this thread.
            _uiThreadDispatcher = Dispatcher.CurrentDispatcher;
        }

        public void EnqueueOperation(BackgroundTask operation)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("BackgroundThreadService");
            }

            if (operation == null)
            {
                throw new ArgumentNullException(nameof(operation));
            }

            EnqueueOperationInternal(operation);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    // The null sentinel is queued behind any pending work, so earlier operations
                    // still run before the worker loop exits.
                    EnqueueOperationInternal(null);

                    // Blocks until the worker has taken the sentinel, so the collection is not
                    // disposed while Take may still be using it.
                    _backgroundTask.Wait();
                    _blockingCollection.Dispose();
                }

                _disposed = true;
            }
        }

        private void EnqueueOperationInternal(BackgroundTask operation)
        {
            _blockingCollection.Add(operation);
        }

        private void DoWork()
        {
            bool disposed = false;
            while (!disposed)
            {
                bool success = true;
                BackgroundTask operation = _blockingCollection.Take();
                if (operation == null)
                {
                    disposed = true;
                    continue;
                }

                try
                {
                    operation.TaskAction(operation);
                }
                catch (OutOfMemoryException)
                {
                    throw;
                }
                catch (StackOverflowException)
                {
                    throw;
                }
                catch (ThreadAbortException)
                {
                    throw;
                }
                catch (Exception exception)
                {
                    // Rethrows on the dispatcher thread with the original stack trace preserved;
                    // BeginInvoke lets the worker continue without waiting for that.
                    _uiThreadDispatcher.BeginInvoke(new Action(() => ExceptionDispatchInfo.Capture(exception).Throw()));
                    success = false;
                }

                // Runs after every non-null operation that did not rethrow, so exactly one of the
                // finalizer or failure callbacks is chosen by the success flag.
                InvokeFinalizerInUiContext(operation, success);
            }
        }

        private void InvokeFinalizerInUiContext(BackgroundTask operation, bool success)
        {
            if (success && operation.TaskFinalizer != null)
            {
                // Invoke is synchronous, so the worker does not take the next operation until this
                // callback returns on the dispatcher thread.
                _uiThreadDispatcher.Invoke(() => operation.TaskFinalizer(operation));
            }
            else if (!success && operation.TaskFailed != null)
            {
                _uiThreadDispatcher.Invoke(() => operation.TaskFailed(operation));
            }
        }
    }
}
