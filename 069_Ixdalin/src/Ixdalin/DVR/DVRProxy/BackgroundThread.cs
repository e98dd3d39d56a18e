/*
 * Runs queued work items one at a time on a thread-pool thread, taking high-priority tasks before
 * low-priority ones. Add and Insert enqueue under syncRoot and start a worker only when none is
 * running. The worker drains both queues and exits once they are empty, so the next Add or Insert
 * starts a new one. The running flag is read and written only under syncRoot, which keeps at most
 * one worker per instance and never leaves a queued task without a worker. Dispose clears the
 * queues and makes later Add and Insert calls throw.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics;

namespace Ixdalin.DVR.DVRProxy
{
    public class BackgroundThread : IDisposable
    {
        /// <summary>
        /// Set by Dispose; the worker stops at its next loop pass, and Add or Insert throw from
        /// then on.
        /// </summary>
        private bool disposed;
        /// <summary>
        /// True from the moment Add or Insert queues a worker until that worker finds both queues
        /// empty.
        /// </summary>
        private bool running;
        private Queue<BackgroundTask> lowPrioTasks = new Queue<BackgroundTask>();
        private Queue<BackgroundTask> highPrioTasks = new Queue<BackgroundTask>();
        /// <summary>
        /// Cap that CheckSize applies to each queue separately; the default is 65535.
        /// </summary>
        private readonly int maxTaskCount = ushort.MaxValue;
        private object syncRoot = new object();

        public BackgroundThread()
        {
        }

        public BackgroundThread(int maxTaskCount)
        {
            this.maxTaskCount = maxTaskCount;
        }

        #region member functions

        /// <summary>
        /// Each pass picks one task under the lock but runs it outside the lock, so callers can
        /// keep adding while a task executes.
        /// </summary>
        private void ThreadProc(object state)
        {
            while (true)
            {
                BackgroundTask task = null;
                lock (syncRoot)
                {
                    if (highPrioTasks.Count > 0)
                    {
                        task = highPrioTasks.Dequeue();
                    }
                    else if (lowPrioTasks.Count > 0)
                    {
                        task = lowPrioTasks.Dequeue();
                    }
                    // The worker decides to stop and clears running inside the same lock that Add
                    // checks, so a task added after this point always starts a new worker.
                    if (disposed || task == null)
                    {
                        running = false;
                        break;
                    }
                }
                if (task != null)
                {
                    try
                    {
                        // An exception from a task is traced and dropped, so one failing task does
                        // not stop the tasks behind it.
                        task.Execute();
                    }
                    catch (Exception exception)
                    {
                        Trace.WriteLine(exception);
                    }
                }
            }            
        }
        
        /// <summary>
        /// Appends to the queue for the task's priority in arrival order, with no check for an
        /// equal task already queued.
        /// </summary>
        public void Add(BackgroundTask threadTask)
        {
            lock (syncRoot)
            {
                IsDisposed();
                if (threadTask.HighPriority)
                {
                    Add(highPrioTasks, threadTask);
                }
                else
                {
                    Add(lowPrioTasks, threadTask);
                }
                if (running)
                {
                    return;
                }
                running = true;
            }
            // Queued outside the lock; running is already set, so a concurrent Add or Insert won't
            // queue a second worker.
            ThreadPool.QueueUserWorkItem(ThreadProc);
        }

        /// <summary>
        /// Drops the oldest entry when the count is above maxTaskCount, before the caller enqueues.
        /// With the default cap, a queue at 65535 grows to 65536; after that, each add drops one
        /// entry and adds one, so the queue stays at 65536.
        /// </summary>
        private void CheckSize(Queue<BackgroundTask> queue)
        {
            if (queue.Count > maxTaskCount)
            {
                queue.Dequeue();
            }
        }

        private void Add(Queue<BackgroundTask> queue, BackgroundTask task)
        {
            CheckSize(queue);
            queue.Enqueue(task);
        }

        public void Add(WaitCallback proc, object state, bool highPriority)
        {
            Add(new BackgroundTask(proc, state, highPriority));
        }

        /// <summary>
        /// A high-priority task first takes any equal entry out of the low-priority queue, then
        /// goes into the high-priority queue.
        /// </summary>
        public void Insert(BackgroundTask backgroundTask)
        {
            lock (syncRoot)
            {
                IsDisposed();
                if (backgroundTask.HighPriority)
                {
                    Remove(lowPrioTasks, backgroundTask);
                    Insert(highPrioTasks, backgroundTask);
                }
                else
                {
                    Insert(lowPrioTasks, backgroundTask);
                }
                if (running)
                {
                    return;
                }
                running = true;
            }
            ThreadPool.QueueUserWorkItem(ThreadProc);
        }

        private void Insert(Queue<BackgroundTask> queue, BackgroundTask task) 
        {
            CheckSize(queue);
            // Queue.Contains compares with Equals, so which queued tasks count as the same one
            // depends on how BackgroundTask defines equality.
            if (queue.Contains(task))
            {
                BackgroundTask[] tasks = queue.ToArray();
                queue.Clear();
                for (int i = 0; i < tasks.Length; i++)
                {
                    if (tasks[i] == task)
                    {
                        queue.Enqueue(task);
                    }
                    else
                    {
                        queue.Enqueue(tasks[i]);
                    }
                }                
                queue.Clear();
                for (int i = 0; i < tasks.Length; i++)
                {
                    queue.Enqueue(tasks[i]);
                }
            }
            else
            {
                // No equal task is queued, so the new one goes to the back like Add, subject to
                // the size cap.
                Add(queue, task);
            }
        }

        /// <summary>
        /// Rebuilds the queue without the entries that match task, keeping the rest in their order;
        /// does nothing when no match is queued.
        /// </summary>
        private void Remove(Queue<BackgroundTask> queue, BackgroundTask task) 
        {
            if (queue.Contains(task))
            {
                BackgroundTask[] tasks = queue.ToArray();
                queue.Clear();
                for (int i = 0; i < tasks.Length; i++)
                {
                    if (tasks[i] != task)
                    {
                        queue.Enqueue(tasks[i]);
                    }
                }
            }
        }

        public void Insert(WaitCallback proc, object state, bool highPriority)
        {
            Insert(new BackgroundTask(proc, state, highPriority));
        }

        /// <summary>
        /// A task the worker has already dequeued still runs; the worker then finds both queues
        /// empty and exits.
        /// </summary>
        public void Clear()
        {
            lock (syncRoot)
            {
                highPrioTasks.Clear();
                lowPrioTasks.Clear();
            }
        }

        private void IsDisposed()
        {
            if (this.disposed)
            {
                throw new ObjectDisposedException("TaskThread");
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Does not wait for a task that is already executing; the worker exits at its next check
        /// of disposed. Clear takes syncRoot again, which Monitor allows on the same thread.
        /// </summary>
        public void Dispose()
        {
            lock (syncRoot)
            {
                disposed = true;
                Clear();
            }
        }

        #endregion
    }
}
