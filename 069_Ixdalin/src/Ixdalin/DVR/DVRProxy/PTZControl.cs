/*
 * Controls pan, tilt, zoom, focus and iris for one DVR video input through a PTZService client
 * that is created on first use and then kept. Each access to that client restarts a five-minute
 * idle timer. When the timer elapses, or on Dispose, the client is handed to DisposableMgr, and
 * the next call builds a new one. A failed call aborts and drops the client, then rethrows. The
 * IPTZControlAsync methods queue the same synchronous calls on a private BackgroundThread and
 * return without waiting for the service.
 */
using System;
using System.ServiceModel;
using System.Diagnostics;
using Ixdalin.VideoSDKs.DVR.DVRService.DataContracts;

using Ixdalin.VideoSDK5.PelvaBex.DVRProxy;
namespace Ixdalin.DVR.DVRProxy
{
    internal class PTZControl : Ixdalin.VideoSDKs.DVR.DVRProxy.Live.IPTZControl, Ixdalin.VideoSDKs.DVR.DVRProxy.Live.IPTZControlAsync
    {
        private DVRProxy dvrProxy;
        private Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.VideoInputInfo videoInputInfo;
        private PTZServiceClient client;
        private bool disposed;
        /// <summary>
        /// Idle timer; created on the first client access and discarded when it fires or on
        /// Dispose.
        /// </summary>
        private System.Timers.Timer timer;
        private object syncRoot = new object();
        private BackgroundThread backgroundThread = new BackgroundThread();
        /// <summary>
        /// 10000 ticks of 100 nanoseconds each is one millisecond; it is passed to every queued
        /// task except a Move with both speeds zero.
        /// </summary>
        private readonly TimeSpan expirationTimeSpan = TimeSpan.FromTicks(10000);

        internal PTZControl(DVRProxy dvrProxy, Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.VideoInputInfo videoInputInfo)
        {
            this.dvrProxy = dvrProxy;
            this.videoInputInfo = videoInputInfo;
        }

        /// <summary>
        /// Builds, opens and initializes the client on first use, then reuses it. The new client is
        /// stored only after Open and Initialize succeed, so a failure leaves the field null and
        /// the next call tries again.
        /// </summary>
        private PTZServiceClient Client
        {
            get
            {
                lock (syncRoot)
                {
                    if (disposed)
                    {
                        throw new ObjectDisposedException("PTZControl");
                    }
                    if (client == null)
                    {
                        // The endpoint is the DVR connection URI with "/PTZService" appended.
                        EndpointAddress endpointAddress = new EndpointAddress(dvrProxy.ConnectionMgr.Uri + "/PTZService");
                        PTZServiceClient client = new PTZServiceClient(dvrProxy.ConnectionMgr.Binding, endpointAddress);
                        client.Open();
                        client.Initialize(this.UserCredentials, this.Id);
                        this.client = client;
                    }
                    // Runs on every access, so the countdown measures time since the last PTZ
                    // call.
                    this.StartTimer();
                    return client;
                }
            }
        }

        /// <summary>
        /// Aborts the channel without a close handshake and clears the field, so the next call
        /// through Client opens a new connection.
        /// </summary>
        private void Abort()
        {
            lock (syncRoot)
            {
                if (this.client != null)
                {
                    this.client.Abort();
                    this.client = null;
                }
            }
        }

        private Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.UserCredentials UserCredentials
        {
            get { return this.dvrProxy.ConnectionMgr.UserCredentials; }
        }

        private Guid Id
        {
            get { return this.videoInputInfo.Id; }
        }

        private void StartTimer()
        {
            if (this.timer == null)
            {
                // 5 × 60 × 1000 = 300000 milliseconds, that is five minutes.
                this.timer = new System.Timers.Timer(5d*60d*1000d);
                this.timer.Elapsed += OnTimer;
            }
            // Stop then Start resets the countdown to a full five minutes.
            this.timer.Stop();
            this.timer.Start();
        }

        private void StopTimer()
        {
            if (this.timer != null)
            {
                this.timer.Stop();
                this.timer.Elapsed -= OnTimer;
                this.timer.Dispose();
                this.timer = null;
            }
        }

        /// <summary>
        /// Raised on a thread-pool thread, so it takes syncRoot like Client does. The timer is
        /// stopped and discarded first, so it fires once per idle period, and the next Client
        /// access creates a new one.
        /// </summary>
        private void OnTimer(object source, System.Timers.ElapsedEventArgs e)
        {
            lock (syncRoot)
            {
                this.StopTimer();
                if (this.client != null)
                {
                    DisposableMgr.Instance.Add(this.client);
                    this.client = null;
                }
            }
        }

        #region IPTZControl Members

        /// <summary>
        /// Gets the PTZ commands.
        /// </summary>
        public string[] Commands
        {
            get
            {
                // Read from the video input info passed to the constructor; no service call is
                // made.
                return this.videoInputInfo.PTZControlInfo.Commands;
            }
        }

        /// <summary>
        /// This instructs a camera to focus its lens.
        /// </summary>
        public void Focus(int focusSpeed)
        {
            // Every synchronous command follows this pattern: trace the error, drop the client so
            // the next command reconnects, and rethrow to the caller. The catch also covers the
            // ObjectDisposedException that Client throws after Dispose.
            try
            {
                this.Client.Focus(focusSpeed);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                this.Abort();
                throw ex;
            }
        }

        /// <summary>
        /// This instructs a camera to control its iris.
        /// </summary>
        public void Iris(int irisSpeed)
        {
            try
            {
                this.Client.Iris(irisSpeed);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                this.Abort();
                throw ex;
            }
        }

        /// <summary>
        /// This instructs a camera to orient its Pan Tilt Mechanism at a specified level of speed.
        /// </summary>
        public void Move(int panSpeed, int tiltSpeed)
        {
            try
            {
                this.Client.Move(panSpeed, tiltSpeed);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                this.Abort();
                throw ex;
            }
        }

        /// <summary>
        /// This instructs a camera to orient its Pan Tilt Mechanism at a specified predefined absolute position.
        /// </summary>
        public void MoveToPreposition(string preposition)
        {
            try
            {
                this.Client.MoveToPreposition(preposition);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                this.Abort();
                throw ex;
            }
        }

        public string[] Prepositions
        {
            get
            {
                return this.videoInputInfo.PTZControlInfo.Prepositions;
            }
        }

        /// <summary>
        /// This sends a command to the camera.
        /// </summary>
        public void SendCommand(string command)
        {
            try
            {
                this.Client.SendCommand(command);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                this.Abort();
                throw ex;
            }
        }

        /// <summary>
        /// This instructs a camera to perform its zoom.
        /// </summary>
        public void Zoom(int zoomSpeed)
        {
            try
            {
                this.Client.Zoom(zoomSpeed);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                this.Abort();
                throw ex;
            }
        }

        public void Close()
        {
            this.Dispose();
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Setting disposed makes Client throw for every later call. A queued async task that still
        /// runs therefore fails with ObjectDisposedException, which the background thread traces.
        /// The client and the background thread go to DisposableMgr rather than being disposed
        /// here.
        /// </summary>
        public void Dispose()
        {
            lock (syncRoot)
            {
                this.disposed = true;
                if (this.client != null)
                {
                    DisposableMgr.Instance.Add(this.client);
                    this.client = null;
                }
                this.StopTimer();
                DisposableMgr.Instance.Add(this.backgroundThread);

            }
        }
        #endregion

        #region IPTZControlAsync Members

        void Ixdalin.VideoSDKs.DVR.DVRProxy.Live.IPTZControlAsync.Focus(int focusSpeed)
        {
            // Queued at low priority with the one-millisecond expiration; the speed travels as the
            // boxed task state.
            backgroundThread.Insert(new BackgroundTask(delegate(object state)
             {
                 this.Focus((int)state);
             },
             focusSpeed, false, expirationTimeSpan));
        }

        void Ixdalin.VideoSDKs.DVR.DVRProxy.Live.IPTZControlAsync.Iris(int irisSpeed)
        {
            backgroundThread.Insert(new BackgroundTask(delegate(object state)
             {
                 this.Iris((int)state);
             },
             irisSpeed, false, expirationTimeSpan));
        }

        /// <summary>
        /// Carries both speeds as one task state; ToString yields text such as " pan=5 tilt=0".
        /// </summary>
        struct MoveParams {
            public int PanSpeed;
            public int TiltSpeed;

            public override string ToString() {
                return string.Format(" pan={0} tilt={1}", PanSpeed, TiltSpeed);
            }
        }

        void Ixdalin.VideoSDKs.DVR.DVRProxy.Live.IPTZControlAsync.Move(int panSpeed, int tiltSpeed)
        {
            MoveParams moveParams;
            moveParams.PanSpeed = panSpeed;
            moveParams.TiltSpeed = tiltSpeed;
            // A stop (both speeds zero) is queued at low priority without an expiration. Any other
            // move is high priority, so Insert also removes an equal pending entry from the
            // low-priority queue, and the move runs ahead of queued focus, zoom and other
            // commands.
            if (panSpeed == 0 && tiltSpeed == 0)
            {
                backgroundThread.Insert(new BackgroundTask(_Move, moveParams, false));
            }
            else
            {
                backgroundThread.Insert(new BackgroundTask(_Move, moveParams, true, expirationTimeSpan));
            }
        }

        /// <summary>
        /// Unboxes the struct queued by the async Move and calls the synchronous Move, so failures
        /// take the same abort-and-rethrow path.
        /// </summary>
        private void _Move(object state)
        {
            MoveParams moveParams = (MoveParams)state;
            this.Move(moveParams.PanSpeed, moveParams.TiltSpeed);
        }

        void Ixdalin.VideoSDKs.DVR.DVRProxy.Live.IPTZControlAsync.MoveToPreposition(string preposition)
        {
            backgroundThread.Insert(new BackgroundTask(delegate(object state)
             {
                 this.MoveToPreposition((string)state);
             },
             preposition, false, expirationTimeSpan));       
        }

        void Ixdalin.VideoSDKs.DVR.DVRProxy.Live.IPTZControlAsync.SendCommand(string command)
        {
            backgroundThread.Insert(new BackgroundTask(delegate(object state)
             {
                 this.SendCommand((string)state);
             },
             command, false, expirationTimeSpan));
        }

        void Ixdalin.VideoSDKs.DVR.DVRProxy.Live.IPTZControlAsync.Zoom(int zoomSpeed)
        {
            backgroundThread.Insert(new BackgroundTask(delegate(object state)
             {
                 this.Zoom((int)state);
             },
             zoomSpeed, false, expirationTimeSpan));
        }

        /// <summary>
        /// Like IPTZControl.Close, disposes the whole control, including its background thread.
        /// </summary>
        void Ixdalin.VideoSDKs.DVR.DVRProxy.Live.IPTZControlAsync.Close()
        {
            this.Dispose();
        }

        #endregion
    }
}
