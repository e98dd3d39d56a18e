namespace Ixdalin.DVR.DVRProxy
{
  using System;
  using System.Collections.Generic;
  using Ixdalin.VideoSDKs.DVR.DVRProxy;
  using Ixdalin.VideoSDKs.DVR.DVRProxy.Live;
  using Ixdalin.VideoSDKs.DVR.DVRService.DataContracts;

  internal abstract class LiveStreamSubDevice : SubDeviceBase, ILiveStreamMgr, ILiveStreamEx
  {
    /// <summary>
    /// A counter of subscribers; the server subscription is turned on when it goes from zero to one
    /// and off when it returns to zero.
    /// </summary>
    private int subscribe = 0;
    private int keyFramesOnly = 0;
    private SyncList<LiveStreamEx> list = new SyncList<LiveStreamEx>();
    private object syncRoot = new object();

    internal LiveStreamSubDevice(DVRProxy dvrProxy, SubDeviceInfo subDeviceInfo) : base(dvrProxy, subDeviceInfo)
    {
      
    }

    public bool Subscribe
    {
      get
      {
        return this.subscribe > 0;
      }

      set
      {
        lock (this.syncRoot)
        {
          // Despite its name, this holds the state before the change; the server is contacted only
          // when the state flips.
          bool afterSubscribe = Subscribe;

          if (value)
          {
            this.subscribe++;
          }
          else
          {
            // Extra unsubscribes are clamped at zero, so they cannot make a later subscribe fail
            // to turn the stream back on.
            if (--this.subscribe < 0)
            {
              this.subscribe = 0;
            }
          }

          if (afterSubscribe != Subscribe)
          {
            SubscribeLiveStream();
          }
        }
      }
    }

    public bool KeyFramesOnly
    {
      get
      {
        lock (this.syncRoot)
        {
          // Key frames only is in effect only while every current subscriber asked for it; one
          // full-frame subscriber turns it off.
          return this.keyFramesOnly > 0 && this.keyFramesOnly == this.subscribe;
        }
      }

      set
      {
        lock (syncRoot)
        {
          bool afterSubscribe = KeyFramesOnly;

          if (value)
          {
            this.keyFramesOnly++;
          }
          else
          {
            if (--this.keyFramesOnly < 0)
            {
              this.keyFramesOnly = 0;
            }
          }

          if (afterSubscribe != KeyFramesOnly)
          {
            // The server gets both flags again whenever the effective key frame mode flips.
            SubscribeLiveStream();
          }
        }
      }
    }

    private void SubscribeLiveStream()
    {
      DVRProxy dvrProxy = this.DVRProxy;
      // With no proxy attached, the counters still change but nothing is sent; the next flip sends
      // the full state.
      if (dvrProxy != null)
      {
        ((SubDeviceMgr)dvrProxy.ConnectionMgr).SubscribeLiveStream(this.Id, this.Subscribe, this.KeyFramesOnly);
      }
    }

    public void Add(LiveStreamEx subscriber)
    {
      this.list.Add(subscriber);
    }

    public void Remove(LiveStreamEx subscriber)
    {
      this.list.Remove(subscriber);
    }

    public ILiveStream LiveStream
    {
      get
      {
        // Returns null when streaming is not allowed, and a new stream object on each read
        // otherwise.
        return IsLiveStreamingAllowed() ? new LiveStreamEx(this, IsKeyItemsOnlySupported()) : null;
      }
    }
    protected virtual bool IsLiveStreamingAllowed()
    {
      return true;
    }

    protected virtual bool IsKeyItemsOnlySupported()
    {
      return false;
    }

    /// <summary xml:lang="en-US">
    /// Abstract Convert to normal client specific structure
    /// </summary>
    /// <summary xml:lang="ja-JP">
    /// 通常のクライアントの構造を抽象的に変換する
    /// </summary>
    public abstract Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.IItem[] Convert(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.MediaItem[] items);

    public void OnLiveStream(MediaItem[] items)
    {
      // Items go to every registered stream in the order they were added.
      foreach (LiveStreamEx sink in this.list)
      {
        sink.OnLiveStream(items);
      }
    }
  }
}
