using System.Threading;

namespace Ixdalin.DVR.DVRProxy
{
    public class WorkerThreadEx : WorkerThread
    {
        /// <summary>
        /// syncEvent
        /// </summary>
        private AutoResetEvent syncEvent = new AutoResetEvent(false);
        /// <summary>
        /// The event is set before Start, so the callback runs once as soon as the thread starts; a
        /// positive timeout also reruns it whenever nothing fires for that many milliseconds.
        /// </summary>
        public WorkerThreadEx(string name, WaitCallback callBack, int timeout)
            : base(name)
        {
            AddCallback(syncEvent, callBack);
            this.syncEvent.Set();
            if (timeout > 0)
            {
                SetTimeoutCallback(callBack, timeout);
            }
        }

        public void Execute()
        {
            // No wake-up after shutdown, so a stopping thread is not handed more work.
            if (!IsShuttingdown)
            {
                this.syncEvent.Set();
            }
        }
        protected override void OnDispose()
        {
            // Runs after Stop has joined the thread, so the callback cannot be running when it is
            // removed.
            RemoveCallback(syncEvent);
        }
    }
}
