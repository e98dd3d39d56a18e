using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading;
using System.Diagnostics;
#if MONO
#else
using System.Collections.Concurrent;
#endif

namespace Ixdalin.DVR.DVRProxy
{
    /// <summary>
    /// A WorkerThread and methods to add, remove and set watched callbacks.
    /// </summary>
    /// 
    public class WorkerThread : IDisposable
    {
        #region Private members
        private Thread thread;
        private string name;
        private int timeout = -1;
        private WaitCallback timeoutCallback;
        readonly ManualResetEvent shutdownEvent = new ManualResetEvent(false);
        readonly AutoResetEvent refreshEvent = new AutoResetEvent(false);
        private Dictionary<WaitHandle, WaitCallback> callBacks = new Dictionary<WaitHandle, WaitCallback>();
        private ThreadPriority priority = ThreadPriority.Normal;
        private object syncRoot = new object();
        #endregion

        #region Constructor

        public WorkerThread(string name)
        {
            this.name = name;
        }

        #endregion

        #region Properties

        public ThreadPriority Priority
        {
            get { return priority; }
            set { priority = value; }
        }

        #endregion

        #region Public Methods

        public void AddCallback(WaitHandle waitHandle, WaitCallback callBack)
        {
            lock (this.callBacks)
            {
                this.callBacks[waitHandle] = callBack;
                Refresh();
            }
        }

        public void RemoveCallback(WaitHandle waitHandle)
        {
            lock (this.callBacks)
            {
                this.callBacks.Remove(waitHandle);
                Refresh();
            }
        }

        public void SetTimeoutCallback(WaitCallback callBack, int timeout)
        {
            lock (this.callBacks)
            {
                this.timeoutCallback = callBack;
                this.timeout = timeout;
                Refresh();
            }
        }

        private void Refresh()
        {
            refreshEvent.Set();
        }

        public void Start()
        {
            lock (syncRoot)
            {
                if (thread == null)
                {
                    shutdownEvent.Reset();
                    this.refreshEvent.Reset();
                    thread = new Thread(Run);
                    thread.Name = name;
                    thread.IsBackground = true;
                    thread.Priority = this.Priority;
                    thread.Start();
                }
            }
        }

        public void Stop()
        {
            lock (syncRoot)
            {
                if (thread != null)
                {
                    shutdownEvent.Set();
                    thread.Join();
                    thread = null;
                }
            }
        }

        private void Run()
        {
            while (true)
            {
                WaitHandle[] waitHandles = null;
                lock (callBacks)
                {
                    waitHandles = new WaitHandle[callBacks.Count + 2];
                    int i = 0;
                    waitHandles[i++] = this.shutdownEvent;
                    waitHandles[i++] = this.refreshEvent;
                    foreach (AutoResetEvent waitHandle in this.callBacks.Keys)
                    {
                        waitHandles[i++] = waitHandle;
                    }
                }

                while (true)
                {
                    int handle = WaitHandle.WaitAny(waitHandles, timeout, true);
                    if (handle == 0 || shutdownEvent.WaitOne(0, true))
                    {
                        return;
                    }
                    if (handle == 1)
                    {
                        // refreshEvent has been set, rebuild the list of wait handles
                        break;
                    }
                    WaitCallback waitCallback = null;
                    if (handle == WaitHandle.WaitTimeout)
                    {
                        waitCallback = timeoutCallback;
                    }
                    else
                    {
                        lock (callBacks)
                        {
                            callBacks.TryGetValue(waitHandles[handle], out waitCallback);
                        }
                    }
                    if (waitCallback != null)
                    {
                        try
                        {
                            waitCallback(this);
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine(ex);
                        }
                    }
                }
            }
        }
        #endregion
        #region IDisposable Members

        public bool IsShuttingdown
        {
            get { return shutdownEvent.WaitOne(0, true); }
        }

        public void Shutdown()
        {
            shutdownEvent.Set();
            DisposableMgr.Instance.Add(this);
        }

        /// <summary>
        /// WorkerThread.Dispose stops the worker thread.
        /// </summary>
        public void Dispose()
        {
            Stop();
            OnDispose();
        }
        protected virtual void OnDispose()
        {

        }
        #endregion
    }
}
