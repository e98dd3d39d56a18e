using System;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Ixdalin.VideoSDKs.DVR.DVRProxy;
using Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts;
using Ixdalin.VideoSDKs.DVR.DVRProxy.Playback;
using Ixdalin.VideoSDKs.DVR.DVRService.DataContracts;

namespace Ixdalin.DVR.DVRProxy
{
  internal abstract class ArchiveBase<T> : IDisposableEx, IDisposable
  {
    private Guid id;
    private System.ServiceModel.Channels.Binding binding;
    private string uri;
    private UserCredentials userCredentials;

    protected bool disposed;
    /// <summary>
    /// Timestamp of the first item in the last non-empty batch; it lets a retry reposition the
    /// cursor after a channel is rebuilt.
    /// </summary>
    private DateTime? lastTimeStamp = null;

    protected abstract void SetKeyItemOnly();
    protected abstract void CloseChannel();
    protected abstract bool OnGetFirstTimeStamp(out DateTime timeStamp);
    protected abstract bool OnGetLastTimeStamp(out DateTime timeStamp);
    protected abstract T[] OnMoveNext();
    protected abstract T[] OnMovePrevious();
    protected abstract T[] OnMoveTo(DateTime timeStamp);
    protected abstract Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.IItem[] Convert(T[] items);

    protected object syncRoot = new object();
    protected PlaybackSettings playbackSettings = new PlaybackSettings();

    internal ArchiveBase(DVRProxy dvrProxy, Guid id)
    {
      this.id = id;
      this.userCredentials = dvrProxy.ConnectionMgr.UserCredentials;
      this.binding = dvrProxy.ConnectionMgr.Binding;
      this.uri = dvrProxy.ConnectionMgr.Uri;
    }

    public bool KeyItemsOnly
    {
      get
      {
        return this.playbackSettings.KeyItemsOnly;
      }

      set
      {
        // The channel is contacted only when the flag actually changes, so setting the same value
        // again costs no call.
        if (this.playbackSettings.KeyItemsOnly != value)
        {
          this.playbackSettings.KeyItemsOnly = value;
          try
          {
            this.SetKeyItemOnly();
          }
          catch (Exception exc)
          {
            Trace.WriteLine(exc);
            // Closing drops the client, so the retry builds a new channel, initializes it again,
            // and sends the new settings.
            this.CloseChannel();

            try
            {
              this.SetKeyItemOnly();
            }
            catch (Exception exc2)
            {
              Trace.WriteLine(exc2);
              this.CloseChannel();
              // A second failure is rethrown after the channel is closed, leaving a fresh channel
              // for the next call.
              throw;
            }
          }
        }
      }
    }

    /// <summary>
    /// Tries once, and on any failure closes the channel and tries again on a new one; only the
    /// second failure reaches the caller.
    /// </summary>
    public bool GetFirstTimeStamp(out DateTime timeStamp)
    {
      try
      {
        return this.OnGetFirstTimeStamp(out timeStamp);
      }
      catch (Exception exc)
      {
        Trace.WriteLine(exc);
        this.CloseChannel();
      }

      try
      {
        return this.OnGetFirstTimeStamp(out timeStamp);
      }
      catch (Exception exc)
      {
        Trace.WriteLine(exc);
        this.CloseChannel();
        throw;
      }
    }

    public bool GetLastTimeStamp(out DateTime timeStamp)
    {
      try
      {
        return this.OnGetLastTimeStamp(out timeStamp);
      }
      catch (Exception exc)
      {
        Trace.WriteLine(exc);
        this.CloseChannel();
      }

      try
      {
        return this.OnGetLastTimeStamp(out timeStamp);
      }
      catch (Exception exc)
      {
        Trace.WriteLine(exc);
        this.CloseChannel();
        throw;
      }
    }

    public MoveResult MoveNext(out IItem[] items)
    {
      items = null;
      try
      {
        items = Convert(this.OnMoveNext());
        return CheckItems(items);
      }
      catch (FaultException<DatabaseException> exc)
      {
        // A database fault leaves the channel open, since the service answered; only other
        // failures close it.
        Trace.WriteLine("DatabaseException: " + exc.Message);
      }
      catch (Exception exc)
      {
        Trace.WriteLine(exc);
        this.CloseChannel();
      }

      try
      {
        if (this.lastTimeStamp.HasValue)
        {
          // The new channel starts without a position, so the cursor is moved back to the last
          // known item before the step is repeated.
          OnMoveTo(this.lastTimeStamp.Value);
          items = Convert(this.OnMoveNext());
          CheckItems(items);
        }
      }
      catch (Exception exc)
      {
        Trace.WriteLine(exc);
        this.CloseChannel();
        throw;
      }

      // Even when the retry returns items, the call reports an error; the items stay in the out
      // parameter.
      return MoveResult.MoveResult_Error;
    }

    public MoveResult MovePrevious(out IItem[] items)
    {
      items = null;
      try
      {
        items = this.Convert(this.OnMovePrevious());
        return this.CheckItems(items);
      }
      catch (FaultException<DatabaseException> ex)
      {
        Trace.WriteLine("DatabaseException: " + ex.Message);
      }
      catch (Exception exc)
      {
        Trace.WriteLine(exc);
        this.CloseChannel();
      }

      try
      {
        if (this.lastTimeStamp.HasValue)
        {
          this.OnMoveTo(this.lastTimeStamp.Value);
          items = this.Convert(this.OnMovePrevious());
          this.CheckItems(items);
        }
      }
      catch (Exception exc)
      {
        Trace.WriteLine(exc);
        this.CloseChannel();
        throw;
      }

      return MoveResult.MoveResult_Error;
    }

    public MoveResult MoveTo(DateTime timeStamp, out IItem[] items)
    {
      items = null;
      try
      {
        items = this.Convert(this.OnMoveTo(timeStamp));
        return this.CheckItems(items);
      }
      catch (FaultException<DatabaseException> ex)
      {
        Trace.WriteLine("DatabaseException: " + ex.Message);
      }
      catch (Exception exc)
      {
        Trace.WriteLine(exc);
        this.CloseChannel();
      }

      // Unlike the relative moves, MoveTo can retry directly, because the target timestamp alone
      // fixes the position.
      try
      {
        items = this.Convert(this.OnMoveTo(timeStamp));
        this.CheckItems(items);
      }
      catch (Exception exc)
      {
        Trace.WriteLine(exc);
        this.CloseChannel();
        throw;
      }

      return MoveResult.MoveResult_Error;
    }

    private MoveResult CheckItems(IItem[] items)
    {
      // Only a non-empty batch updates the retry position; an empty batch counts as success but
      // keeps the old timestamp.
      if (items != null && items.Length > 0)
      {
        this.lastTimeStamp = items[0].timestamp;
      }

      // Only null means end of stream; an empty array is still reported as success.
      return items == null ? MoveResult.MoveResult_EndOfStream : MoveResult.MoveResult_Succeeded;
    }

    protected Guid Id
    {
      get
      {
        return this.id;
      }
    }

    protected System.ServiceModel.Channels.Binding Binding
    {
      get
      {
        return this.binding;
      }
    }

    protected string Uri
    {
      get
      {
        return this.uri;
      }

      set
      {
        this.uri = value;
      }
    }

    protected UserCredentials UserCredentials
    {
      get
      {
        return this.userCredentials;
      }
    }

    public void DisposeEx()
    {
      this.Dispose();
    }

    public void Dispose()
    {
      // The flag is set first so a concurrent Client access throws ObjectDisposedException instead
      // of opening a new channel during teardown.
      this.disposed = true;
      this.OnDispose();
      this.CloseChannel();
    }

    protected virtual void OnDispose()
    {
    }
  }
}
