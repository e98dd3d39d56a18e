using System;
using Ixdalin.VideoSDKs.DVR.DVRProxy.Playback;
using Ixdalin.VideoSDK5.PelvaBex.DVRProxy;

namespace Ixdalin.DVR.DVRProxy
{
    /// <summary>
    /// The running authentication (manipulation check) of a recorded range; owns its client, as
    /// DeleteTask and ProtectTask do.
    /// </summary>
    class AuthentifyTask : IAuthentifyTask, IDisposable
    {
        private AuthentifyRangeClient client;
        private readonly object syncRoot = new object();

        internal AuthentifyTask(AuthentifyRangeClient client)
        {
            this.client = client;
        }

        private AuthentifyRangeClient Client
        {
            get
            {
                lock (syncRoot)
                {
                    if (client == null)
                    {
                        throw new ObjectDisposedException("AuthentifyTask");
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

        public bool GetManipulated(out RecType recType, out DateTime timestamp)
        {
            Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.RecType serviceRecType;
            bool found = Client.GetManipulated(out serviceRecType, out timestamp);
            recType = Converter.Convert(serviceRecType);
            return found;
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
