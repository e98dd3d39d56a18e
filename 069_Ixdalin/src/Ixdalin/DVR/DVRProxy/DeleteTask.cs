/*
 * Wraps a DeleteRangeClient as a task that can be cancelled and polled: Cancel and GetStatus
 * forward to the client, and the status passes through Converter. Dispose detaches the client
 * under a lock and hands it to DisposableMgr. After that, Cancel and GetStatus throw
 * ObjectDisposedException, and a second Dispose does nothing.
 */
using System;
using Ixdalin.VideoSDKs.DVR.DVRProxy.Playback;

using Ixdalin.VideoSDK5.PelvaBex.DVRProxy;
namespace Ixdalin.DVR.DVRProxy
{
    class DeleteTask : ITask, IDisposable
    {
        private DeleteRangeClient client;
        private readonly object syncRoot = new object();

        internal DeleteTask(DeleteRangeClient client)
        {
            this.client = client;
        }

        private DeleteRangeClient Client
        {
            get
            {
                // The lock gives a consistent view of client against a concurrent Dispose, but the
                // returned reference is used after the lock is released.
                lock (syncRoot)
                {
                    if (client == null)
                    {
                        throw new ObjectDisposedException("DeleteTask");
                    }
                    return client;
                }
            }
        }

        public void Cancel()
        {
            Client.Cancel();
        }

        public void GetStatus(out TaskStatus status, out int progress)
        {
            status = Converter.Convert(Client.GetStatus(out progress));
        }

        public void Dispose()
        {
            lock (syncRoot)
            {
                if (client != null)
                {
                    DisposableMgr.Instance.Add(client);
                    client = null;
                }
            }
        }
    }
}
