/*
 * Defers disposal: Add queues only objects that implement IDisposable and calls Execute on a
 * WorkerThreadEx built around DisposingProc, which disposes the queued objects in first-in,
 * first-out order. The queue and the Execute calls share syncRoot. A single shared instance is
 * created when the type is first initialized; DeleteTask passes its client here on Dispose. An
 * exception thrown by one object's Dispose is written to Trace and does not stop the objects
 * queued after it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace Ixdalin.DVR.DVRProxy
{
    public class DisposableMgr : IDisposable
    {
        private static DisposableMgr instance = new DisposableMgr();
        private WorkerThreadEx thread;
        private readonly Queue<IDisposable> objectsToDispose = new Queue<IDisposable>();
        private readonly object syncRoot = new object();

        public DisposableMgr()
        {
            thread = new WorkerThreadEx("DisposingThread", DisposingProc, 0);
            thread.Start();
        }

        public static DisposableMgr Instance
        {
            get { return instance; }
        }

        public void Add(object obj)
        {
            IDisposable disposable = obj as IDisposable;

            if (disposable != null)
            {
                lock (syncRoot)
                {
                    objectsToDispose.Enqueue(disposable);
                    thread.Execute();
                }
            }
        }

        /// <summary>
        /// Queues every disposable item from the list in one locked pass and calls Execute once.
        /// When clear is true the caller's list is emptied afterwards, outside the lock.
        /// </summary>
        public void Add(IList list, bool clear)
        {
            if (list != null)
            {
                lock (syncRoot)
                {
                    foreach (var item in list)
                    {
                        IDisposable disposable = item as IDisposable;
                        if (disposable != null)
                        {
                            objectsToDispose.Enqueue(disposable);
                        }
                    }
                    if (objectsToDispose.Count > 0)
                    {
                        thread.Execute();
                    }
                }
                if (clear)
                {
                    list.Clear();
                }
            }
        }

        /// <summary>
        /// Takes at most one object per run and calls Execute again if more remain, so three queued
        /// objects are handled over three runs. Dispose is called outside the lock, so a slow
        /// Dispose does not hold up Add.
        /// </summary>
        private void DisposingProc(object state)
        {
            IDisposable objectToDispose = null;

            lock (syncRoot)
            {
                if (objectsToDispose.Count > 0)
                {
                    objectToDispose = objectsToDispose.Dequeue();
                }
                if (objectsToDispose.Count > 0)
                {
                    thread.Execute();
                }
            }
            if (objectToDispose != null)
            {
                try
                {
                    objectToDispose.Dispose();
                }
                catch (Exception e)
                {
                    Trace.WriteLine(e);
                }
            }
        }

        /// <summary>
        /// Disposes only the worker and leaves the queue untouched.
        /// </summary>
        public void Dispose()
        {
            IDisposable worker = thread;
            if (worker != null) worker.Dispose();
        }
    }
}
