/*
 * Exposes a ProtectRangeClient through the playback ITask interface, forwarding Cancel and
 * GetStatus and converting the returned status with Converter; any use after Dispose throws
 * ObjectDisposedException.
 */
using System;

using Ixdalin.VideoSDK5.PelvaBex.DVRProxy;
namespace Ixdalin.DVR.DVRProxy
{
    internal class ProtectTask : Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.ITask
    {
        private ProtectRangeClient client;
        private object syncRoot = new object();

        internal ProtectTask(ProtectRangeClient client)
        {
            this.client = client;
        }

        #region member functions

        /// <summary>
        /// The lock guards only fetching the reference, not the service call made with it.
        /// </summary>
        private ProtectRangeClient Client
        {
            get
            {
                lock (syncRoot)
                {
                    if (this.client == null)
                    {
                        throw new ObjectDisposedException("ProtectTask");
                    }
                    return client;
                }
            }
        }

        #endregion

        #region ITask Members

        public void Cancel()
        {
            this.Client.Cancel();
        }

        public void GetStatus(out Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.TaskStatus status, out int progress)
        {
            // Progress is filled directly by the client; only the status value is converted.
            status = Converter.Convert(this.Client.GetStatus(out progress));
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// The client goes to DisposableMgr and the field is cleared, so repeated Dispose calls do
        /// nothing and later Cancel or GetStatus calls throw.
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
