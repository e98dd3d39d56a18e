using System;

using System.Threading;
using System.ServiceModel;
using System.Runtime.InteropServices;

namespace Ixdalin.DVR.DVRProxy
{
    [ComVisible(false)]
    public class WorkerThreadWCF<T> : WorkerThreadEx
    {

        private T channel;

        public WorkerThreadWCF(string name, WaitCallback callBack, int timeout)
            : base(name, callBack, timeout)
        {
        }

        public T Channel
        {
            get { return channel; }
            set
            {
                // Setting a new channel always closes the previous one first.
                CloseChannel();
                channel = value;
            }
        }
        public void CloseChannel()
        {
            ICommunicationObject communicationObject = channel as ICommunicationObject;
            // Cleared before closing so later callers never see a channel that is being closed.
            channel = default(T);

            if (communicationObject != null)
            {
                try
                {
                    communicationObject.Close();
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine(ex);
                    // A failed graceful close falls back to Abort so the channel is still torn
                    // down.
                    communicationObject.Abort();
                }
            }
        }

        public void AbortChannel()
        {
            ICommunicationObject communicationObject = channel as ICommunicationObject;
            channel = default(T);

            if (communicationObject != null)
            {
                // Abort skips the graceful close entirely.
                communicationObject.Abort();
            }
        }

        protected override void OnDispose()
        {
            CloseChannel();
            base.OnDispose();
        }
    }
}
