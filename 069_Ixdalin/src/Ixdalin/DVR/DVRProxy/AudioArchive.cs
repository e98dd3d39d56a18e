using System;
using System.ServiceModel;
using Ixdalin.VideoSDKs.DVR.DVRProxy;
using Ixdalin.VideoSDKs.DVR.DVRProxy.Playback;

using Ixdalin.VideoSDK5.PelvaBex.DVRProxy;
namespace Ixdalin.DVR.DVRProxy
{
  /// <summary>
  /// The audio cursor; SelectDataStreams and SelectedDataStreams always report the video stream and
  /// ignore the request.
  /// </summary>
  internal class AudioArchive : ArchiveBase<Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AudioItem>, Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.IArchiveCursor
  {
    private AudioPlaybackClient client;

    internal AudioArchive(DVRProxy dvrProxy, Guid id) : base(dvrProxy, id)
    {
      // The base copies the connection URI, and the audio playback service path is appended to it.
      this.Uri += @"/AudioPlayback";
    }

    protected override bool OnGetFirstTimeStamp(out DateTime timeStamp)
    {
      return this.Client.GetFirstTimeStamp(out timeStamp);
    }

    protected override bool OnGetLastTimeStamp(out DateTime timeStamp)
    {
      return this.Client.GetLastTimeStamp(out timeStamp);
    }

    protected override void SetKeyItemOnly()
    {
      this.Client.SetSettings(this.playbackSettings);
    }

    protected override Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AudioItem[] OnMoveNext()
    {
      return this.Client.MoveNext();
    }

    protected override Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AudioItem[] OnMovePrevious()
    {
      return this.Client.MovePrevious();
    }

    protected override Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AudioItem[] OnMoveTo(DateTime timeStamp)
    {
      return this.Client.MoveTo(timeStamp);
    }

    public ArchiveDataStreams SelectDataStreams(ArchiveDataStreams dataStreams)
    {
      return ArchiveDataStreams.ArchiveDataStreams_Video;
    }

    public ArchiveDataStreams SelectedDataStreams
    {
      get { return ArchiveDataStreams.ArchiveDataStreams_Video; }
    }

    protected override Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.IItem[] Convert(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AudioItem[] items)
    {
      return Converter.Convert(items);
    }

    private AudioPlaybackClient Client
    {
      get
      {
        lock (this.syncRoot)
        {
          if (this.disposed)
          {
            throw new ObjectDisposedException("AudioArchive");
          }

          if (this.client == null)
          {
            this.client = new AudioPlaybackClient(Binding, new EndpointAddress(Uri));
            this.client.Open();
            // Initialize returns the server's settings, which replace the local ones on every
            // reconnect.
            this.playbackSettings = this.client.Initialize(UserCredentials, Id);
          }

          return this.client;
        }
      }
    }

    protected override void CloseChannel()
    {
      lock (this.syncRoot)
      {
        if (this.client != null)
        {
          // The client is handed to DisposableMgr, and the field is cleared under the same lock
          // used to create it, so only one client is alive.
          DisposableMgr.Instance.Add(this.client);
          this.client = null;
        }
      }
    }
  }
}
