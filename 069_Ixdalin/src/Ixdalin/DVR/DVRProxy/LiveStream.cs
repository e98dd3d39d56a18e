/*
 * Base class for live WCF streams. It holds connection settings copied from ConnectionMgr and a
 * worker thread created on the first subscribe. Setting Subscribe to true starts the
 * WorkerThreadWCF once and triggers a pass. Each pass runs GetLiveStream, which calls the
 * subclass's OnGetLiveStream while subscribed and closes the channel otherwise. Errors are traced
 * and handled by aborting or closing the channel, not rethrown. Dispose shuts the worker down and
 * makes any later subscribe throw.
 */
namespace Ixdalin.DVR.DVRProxy
{
    using System;
    using System.Diagnostics;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using Ixdalin.VideoSDKs.DVR.DVRService.DataContracts;
    using Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts;
    using Ixdalin.VideoSDKs.DVR.DVRProxy.Live;

    abstract internal class LiveStream<T> : ILiveStream, IDisposable
    {
        // private state
        private readonly SubDeviceInfo subDeviceInfo;
        private readonly Binding binding;
        private string uri;
        private UserCredentials userCredentials;
        /// <summary>
        /// Created by the Subscribe setter and cleared by Dispose, both under syncRoot.
        /// </summary>
        private WorkerThreadWCF<T> thread;
        private bool subscribed;
        private bool keyItemsOnly;
        private bool disposed;

        /// <summary>
        /// Guards the subscribed, thread and disposed fields in the Subscribe setter and in
        /// Dispose.
        /// </summary>
        private readonly object syncRoot = new object();

        // event sinks
        private SyncList<ILiveStreamEventSink> liveStreamEvent = new SyncList<ILiveStreamEventSink>(); 

        internal LiveStream(SubDeviceInfo subDeviceInfo, ConnectionMgr connectionMgr)
        {
            this.subDeviceInfo = subDeviceInfo;
            this.binding = connectionMgr.Binding;
            this.userCredentials = connectionMgr.UserCredentials;
            // Binding, credentials and URI are captured once. Subclass constructors then append
            // their service path to uri.
            this.uri = connectionMgr.Uri;
        }

        protected Guid Id
        {
            get
            {
                return this.subDeviceInfo.Id;
            }
        }

        protected string Name
        {
            get
            {
                return this.subDeviceInfo.Name;
            }
        }
       
        protected Binding Binding
        {
            get
            {
                return this.binding;
            }
        }
       
        /// <summary>
        /// The setter exists so subclass constructors can append their endpoint path.
        /// </summary>
        protected string Uri
        {
            get
            {
                return uri;
            }
            set
            {
                this.uri = value;
            }
        }

        protected UserCredentials UserCredentials
        {
            get
            {
                return userCredentials;
            }
        }

        #region ILiveStream Members

        public void AddEventSink(ILiveStreamEventSink value)
        {
            liveStreamEvent.Add(value);
        }

        /// <summary>
        /// Not locked. Subclasses read it on each fetch, so a change applies from the next pass.
        /// </summary>
        public bool KeyItemsOnly
        {
            get
            {
                return keyItemsOnly;
            }
            set
            {
                keyItemsOnly = value;
            }
        }

        public void RemoveEventSink(ILiveStreamEventSink value)
        {
            liveStreamEvent.Remove(value);
        }

        /// <summary>
        /// Setting false only clears the flag: the worker keeps running and its next pass closes
        /// the channel. After Dispose, setting false is accepted, but setting true throws
        /// ObjectDisposedException.
        /// </summary>
        public bool Subscribe
        {
            get
            {
                return subscribed;
            }
            set
            {
                lock (syncRoot)
                {
                    if (disposed)
                    {
                        if (value)
                        {
                            throw new ObjectDisposedException("LiveStream");
                        }
                    }

                    // Setting the same value again does nothing. Dispose clears the thread but
                    // blocks later subscribes, so at most one worker is ever created per instance.
                    if (subscribed != value)
                    {
                        subscribed = value;
                        if (subscribed)
                        {
                            if (this.thread == null)
                            {
                                this.thread = new WorkerThreadWCF<T>(Name + ": live stream thread", GetLiveStream, 5000);
                                this.thread.Start();
                            }
                            // Triggers a pass right away, whether the worker is new or already
                            // running.
                            this.thread.Execute();
                        }
                    }
                }
            }
        }

        #endregion // ILiveStream Members


        /// <summary>
        /// Called on the worker thread, so sinks run there, one after another in list order.
        /// </summary>
        protected void RaiseLiveStreamEvent(IItem[] items)
        {
            // notify live stream available
            foreach (ILiveStreamEventSink sink in liveStreamEvent)
            {
                sink.NewItemsArrived(this, items);
            }
        }

        abstract protected void OnGetLiveStream(WorkerThreadWCF<T> thread);

        /// <summary>
        /// Callback given to the worker. Its state argument is the worker itself.
        /// </summary>
        protected void GetLiveStream(object state)
        {
            WorkerThreadWCF<T> thread = (WorkerThreadWCF<T>)state;
            try
            {
                // check if shutting down
                if (thread.IsShuttingdown)
                {
                    return;
                }

                // if still subscribed keep on streaming
                if (Subscribe)
                {
                    // Subscribe is read without the lock here, so a pass that has just started may
                    // still act on the previous value.
                    OnGetLiveStream(thread);
                }
                else
                {
                    thread.CloseChannel();
                }
            }
            catch (TimeoutException e)
            {
                // Timeouts and communication errors abort the channel, while wrong credentials and
                // any other exception close it. The credentials fault must be caught before
                // CommunicationException because FaultException<T> derives from it.
                Trace.WriteLine("TimeoutException: " + e.Message);
                thread.AbortChannel();
            }
            catch (FaultException<WrongUserCredentialsException> e)
            {
                Trace.WriteLine("WrongUserCredentialsException: " + e.Message);
                thread.CloseChannel();
            }
            catch (CommunicationException e)
            {
                Trace.WriteLine("CommunicationException: " + e.Message);
                thread.AbortChannel();
            }
            catch (Exception e)
            {
                Trace.WriteLine(e);
                thread.CloseChannel();
            }
        }
        #region IDisposable Members

        public void Dispose()
        {
            lock (syncRoot)
            {
                // The disposed flag is set first, so a Subscribe(true) waiting on the lock throws
                // once it gets in.
                this.disposed = true;
                if (thread != null)
                {
                    this.thread.Shutdown();
                    this.thread = null;
                }
            }
        }
        #endregion
    }
}
