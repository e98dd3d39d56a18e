using System;

using System.Text;
using Ixdalin.VideoSDKs.DVR.DVRProxy;
using Ixdalin.VideoSDKs.DVR.DVRService;
using System.ServiceModel;

using Ixdalin.VideoSDKs.DVR.DVRProxy.Playback;
using Ixdalin.VideoSDKs.DVR.DVRService.DataContracts;
using IItem = Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.IItem;

using Ixdalin.VideoSDK5.PelvaBex.DVRProxy;
namespace Ixdalin.DVR.DVRProxy
{
    /// <summary>
    /// VideoArchive
    /// </summary>
    class VideoArchive : ArchiveBase<Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.ImageItem>, IArchiveCursor
    {
        #region Private Member
        private VideoPlaybackClient client;
        #endregion

        #region constructor
        internal VideoArchive(DVRProxy dvrProxy, Guid id)
            : base(dvrProxy, id)
        {
            // Appended once per instance; the playback endpoint sits under the proxy base address.
            this.Uri += "/VideoPlayback";
        }
        #endregion

        protected override bool OnGetFirstTimeStamp(out DateTime timeStamp)
        {
            return Client.GetFirstTimeStamp(out timeStamp);
        }

        protected override bool OnGetLastTimeStamp(out DateTime timeStamp)
        {
            return Client.GetLastTimeStamp(out timeStamp);
        }

        protected override void SetKeyItemOnly()
        {
            // Sends the settings captured when the channel was initialized; reading Client first
            // may create the channel and fill them.
            Client.SetSettings(playbackSettings);
        }

        protected override Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.ImageItem[] OnMoveNext()
        {
            return Client.MoveNext();
        }

        protected override Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.ImageItem[] OnMovePrevious()
        {
            return Client.MovePrevious();
        }

        protected override Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.ImageItem[] OnMoveTo(DateTime timeStamp)
        {
            return Client.MoveTo(timeStamp);
        }
        #region IArchiveCursor Members

        /// <summary>
        /// Only video is offered, so the requested streams are ignored and video is always
        /// returned.
        /// </summary>
        public ArchiveDataStreams SelectDataStreams(ArchiveDataStreams dataStreams)
        {
            return (ArchiveDataStreams.ArchiveDataStreams_Video);
        }

        public ArchiveDataStreams SelectedDataStreams
        {
            get { return (ArchiveDataStreams.ArchiveDataStreams_Video); }
        }
        #endregion

        protected override IItem[] Convert(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.ImageItem[] items)
        {
            return Converter.Convert(items);
        }

        private VideoPlaybackClient Client
        {
            get
            {
                lock (syncRoot)
                {
                    // Checked under the same lock as creation so no channel is built after
                    // disposal.
                    if (disposed)
                    {
                        throw new ObjectDisposedException("VideoArchive");
                    }
                    // Created lazily: open, then initialize with the credentials and id, and keep
                    // the returned playback settings for SetKeyItemOnly.
                    if (client == null)
                    {
                        client = new VideoPlaybackClient(this.Binding, new EndpointAddress(this.Uri));
                        client.Open();
                        playbackSettings = client.Initialize(this.UserCredentials, this.Id);
                    }
                    return client;
                }
            }
        }

        protected override void CloseChannel()
        {
            lock (syncRoot)
            {
                if (client != null)
                {
                    // The channel is handed to the disposal manager instead of being closed here,
                    // so this lock is not held through a remote close.
                    DisposableMgr.Instance.Add(client);
                    // Cleared so the next Client access opens a fresh channel.
                    client = null;
                }
            }
        }
    }
}
