using System;
using System.ServiceModel;
using Ixdalin.VideoSDKs.DVR.DVRProxy;
using Ixdalin.VideoSDKs.DVR.DVRProxy.Playback;

using Ixdalin.VideoSDK5.PelvaBex.DVRProxy;
namespace Ixdalin.DVR.DVRProxy
{
  internal class AppDataArchive : ArchiveBase<Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AppDataRecord>, Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.IArchiveCursor
  {
    private AppDataPlaybackClient client;

    internal AppDataArchive(DVRProxy dvrProxy, Guid id) : base(dvrProxy, id)
    {
      // The base copies the connection URI, and each archive type appends its own service path to
      // it.
      this.Uri += @"/AppDataPlayback";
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

    protected override Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AppDataRecord[] OnMoveNext()
    {
      return this.Client.MoveNext();
    }

    protected override Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AppDataRecord[] OnMovePrevious()
    {
      return this.Client.MovePrevious();
    }

    protected override Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AppDataRecord[] OnMoveTo(DateTime timeStamp)
    {
      return this.Client.MoveTo(timeStamp);
    }

    public ArchiveDataStreams SelectDataStreams(ArchiveDataStreams dataStreams)
    {
      // The requested streams are ignored; this cursor always serves application data only.
      return ArchiveDataStreams.ArchiveDataStreams_AppData;
    }

    public ArchiveDataStreams SelectedDataStreams
    {
      get { return ArchiveDataStreams.ArchiveDataStreams_AppData; }
    }

    protected override Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.IItem[] Convert(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AppDataRecord[] items)
    {
      return Converter.Convert(items);
    }

    private AppDataPlaybackClient Client
    {
      get
      {
        lock (this.syncRoot)
        {
          if (this.disposed)
          {
            // Once disposed, the client is never recreated, even if CloseChannel dropped it
            // earlier.
            throw new ObjectDisposedException("AppDataArchive");
          }

          if (this.client == null)
          {
            this.client = new AppDataPlaybackClient(Binding, new EndpointAddress(Uri));
            this.client.Open();
            // Initialize returns the server's settings, which replace the local ones, so a
            // KeyItemsOnly value set before the first channel can be overwritten.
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
          // The client is handed to DisposableMgr to be closed there, and the field is cleared
          // under the lock so the next access opens a new one.
          DisposableMgr.Instance.Add(this.client);
          this.client = null;
        }
      }
    }
  }
}
