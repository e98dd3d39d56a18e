/*
 * Runs queued tasks one at a time, in queue order, on one dedicated background thread that is
 * marked STA on Windows. Dispose stops new work, waits for the thread to drain the queue, then
 * disposes the collection.
 */
using System.Collections.Concurrent;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK
{

    internal sealed class StaTaskScheduler : TaskScheduler, IDisposable
    {
        private readonly BlockingCollection<Task> _tasks = new BlockingCollection<Task>();
        private readonly Thread _thread;

        public StaTaskScheduler()
        {
            _thread = RunThread();
        }

        public void Dispose()
        {
            if (!_tasks.IsAddingCompleted)
            {
                _tasks.CompleteAdding();
                _thread.Join();
                _tasks.Dispose();
            }
        }

        protected override IEnumerable<Task> GetScheduledTasks()
        {
            return _tasks.ToArray();
        }

        protected override void QueueTask(Task task)
        {
            _tasks.Add(task);
        }

        /// <summary>
        /// A task may run inline only if it was not already queued and only on the scheduler's own
        /// thread.
        /// </summary>
        protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
        {
            return !taskWasPreviouslyQueued && Thread.CurrentThread.ManagedThreadId == _thread.ManagedThreadId && TryExecuteTask(task);
        }

        private Thread RunThread()
        {
            var thread = new Thread(() =>
            {
                // Blocks while the queue is empty and ends once adding is completed and the queue
                // is drained, which lets the Join in Dispose return.
                foreach (var task in _tasks.GetConsumingEnumerable())
                {
                    TryExecuteTask(task);
                }
            });
            // The apartment state must be set before Start; it cannot change after the thread
            // runs. Apartments exist on Windows only; elsewhere the thread runs without one.
            if (OperatingSystem.IsWindows())
                thread.SetApartmentState(ApartmentState.STA);
            // A background thread does not keep the process alive.
            thread.IsBackground = true;
            thread.Start();

            return thread;
        }
    }
}
