/*
 * Exposes a running motion query on the DVR service through the playback IMotionQueryTask
 * interface. Cancel, GetHits and GetStatus are passed to the wrapped MotionQueryClient, and its
 * results are converted with Converter. Every call gets the client through the Client property,
 * which throws ObjectDisposedException once Dispose has run.
 */
using System;
using Ixdalin.VideoSDKs.DVR.DVRProxy.Playback;

using Ixdalin.VideoSDK5.PelvaBex.DVRProxy;
namespace Ixdalin.DVR.DVRProxy
{
    internal class MotionQueryTask : Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.IMotionQueryTask
    {
        private MotionQueryClient client;
        private object syncRoot = new object();

        internal MotionQueryTask(MotionQueryClient client)
        {
            this.client = client;
        }

        #region member functions

        /// <summary>
        /// The lock covers only reading the reference; the service call itself runs outside it, so
        /// Dispose can run while a call is in flight.
        /// </summary>
        private MotionQueryClient Client
        {
            get
            {
                lock (syncRoot)
                {                    
                    if (this.client == null)
                    {
                        throw new ObjectDisposedException("AppDataQueryTask");
                    }
                    return client;
                }
            }
        }
        #endregion

        #region IMotionQueryTask Members

        public void Cancel()
        {
            this.Client.Cancel();
        }

        public IMotionQueryHit[] GetHits(int indexOfFirstHit, int indexOfLastHit)
        {
            return Converter.Convert(this.Client.GetHits(indexOfFirstHit, indexOfLastHit));
        }

        /// <summary>
        /// Progress and hit count are filled directly by the client; only the status value is
        /// converted.
        /// </summary>
        public void GetStatus(out TaskStatus status, out int progress, out int hitCount)
        {
            status = Converter.Convert(this.Client.GetStatus(out progress, out hitCount));
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Hands the client to DisposableMgr instead of disposing it here, then clears the field,
        /// so a second Dispose does nothing and later calls throw.
        /// </summary>
        public void Dispose()
        {
            lock (syncRoot)
            {
                if (this.client != null)
                {
                    DisposableMgr.Instance.Add(this.client);
                    this.client = null;
                }
            }
        }

        #endregion
    }
}
