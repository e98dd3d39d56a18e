/*
 * Runs queued tasks one at a time on a single dedicated background thread, which is set to a
 * single-threaded apartment on Windows. QueueTask adds tasks to a blocking collection that this
 * thread drains.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AceSDK
{


    /// <summary>
    /// https://learn.microsoft.com/en-us/previous-versions/visualstudio/visual-studio-2010/ee790054(v%3dvs.100)
    /// </summary>
    internal sealed class StaTaskScheduler : TaskScheduler, IDisposable
    {
        private readonly Thread _thread;
        /// <summary>
        /// QueueTask fills this collection from any thread, and only the worker thread drains it.
        /// </summary>
        private readonly BlockingCollection<Task> _tasks = new BlockingCollection<Task>();

        public StaTaskScheduler()
        {
            _thread = RunThread();
        }

        /// <summary>
        /// The IsAddingCompleted check makes a second call do nothing. Otherwise, intake stops,
        /// queued tasks finish, and the method waits for the thread.
        /// </summary>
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
        /// A task runs inline only on the worker thread and only if it was not already queued;
        /// otherwise false sends it through the queue.
        /// </summary>
        protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
        {
            return (!taskWasPreviouslyQueued) &&
                (Thread.CurrentThread.ManagedThreadId == _thread.ManagedThreadId) &&
                 TryExecuteTask(task);
        }

        private Thread RunThread()
        {
            var thread = new Thread(() =>
            {
                // The loop blocks while the collection is empty and ends once CompleteAdding is
                // called and the remaining tasks have run.
                foreach (var t in _tasks.GetConsumingEnumerable()) TryExecuteTask(t);
            });



            // The apartment state must be set before Start, or the call throws. Apartments exist
            // on Windows only; elsewhere the call throws, so the thread runs without one.
            if (OperatingSystem.IsWindows())
                thread.SetApartmentState(ApartmentState.STA);
            // A background thread does not keep the process alive at exit.
            thread.IsBackground = true;
            thread.Start();

            return thread;
        }
    }
}
