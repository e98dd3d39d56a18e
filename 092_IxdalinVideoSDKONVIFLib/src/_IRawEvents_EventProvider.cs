/*
 * Bridges the COM connection point for _IRawEvents to a .NET event. Each added handler gets its
 * own sink helper, which is advised on the connection point and keeps its cookie; removing a
 * handler unadvises the matching helper. The connection point is found lazily on the first add and
 * released when the last helper is removed. The provider locks on itself for every add and remove,
 * and it holds the container only through a weak reference.
 */
namespace Ixdalin.VideoSDK.ONVIFLib;

using Ixdalin.VideoSDK.ONVIFLib;
using global::System;
using global::System.Collections;
using global::System.Runtime.CompilerServices;
using global::System.Runtime.InteropServices;
using global::System.Runtime.InteropServices.ComTypes;
using global::System.Threading;

internal sealed partial class _IRawEvents_EventProvider : _IRawEvents_Event, IDisposable
{
    /// <summary>
    /// Sink helpers currently advised, one per added handler; the list is null until the first add
    /// and becomes null again after the last remove.
    /// </summary>
    private ArrayList m_aEventSinkHelpers;

    /// <summary>
    /// Connection point found by Init; while this is null, add must run Init before it can call
    /// Advise.
    /// </summary>
    private IConnectionPoint m_ConnectionPoint;

    /// <summary>
    /// Weak, so the provider does not keep the COM container alive; Init needs the container to
    /// still be reachable through Target.
    /// </summary>
    private WeakReference m_wkConnectionPointContainer;

    private void Init()
    {
      IConnectionPoint ppCP = null;
      // Interface id of the connection point to look up, built from a 16-byte array.
      Guid guid = new Guid(new byte[16]
      {
        byte.MaxValue,
        (byte) 155,
        (byte) 207,
        (byte) 251,
        (byte) 121,
        (byte) 80,
        (byte) 66,
        (byte) 73,
        (byte) 155,
        (byte) 81,
        (byte) 81,
        (byte) 46,
        (byte) 178,
        (byte) 35,
        (byte) 150,
        (byte) 174
      });
      ((IConnectionPointContainer) this.m_wkConnectionPointContainer.Target).FindConnectionPoint(ref guid, out ppCP);
      this.m_ConnectionPoint = ppCP;
      // A fresh list lets a provider that remove has emptied be used again by a later add.
      this.m_aEventSinkHelpers = new ArrayList();
    }

    public event _IRawEvents_EventReceivedEventHandler EventReceived
    {
      add
      {
        _IRawEvents_SinkHelper eventSinkHelper;
        bool lockTaken = false;
        try
        {
          // The lock is released in finally only if it was actually taken.
          Monitor.Enter(this, ref lockTaken);
          if (this.m_ConnectionPoint == null)
            this.Init();
          eventSinkHelper = new _IRawEvents_SinkHelper();
          int pdwCookie = 0;
          // Advise returns the cookie that Unadvise needs later, and the cookie is stored on the
          // helper. Until the delegate is assigned two lines below, a callback reaching this
          // helper does nothing, because the helper ignores a null delegate.
          this.m_ConnectionPoint.Advise(eventSinkHelper, out pdwCookie);
          eventSinkHelper.m_dwCookie = pdwCookie;
          eventSinkHelper.m_EventReceivedDelegate = value;
          this.m_aEventSinkHelpers.Add(eventSinkHelper);
        }
        finally
        {
          if (lockTaken)
            Monitor.Exit(this);
        }
      }
      remove
      {
        bool lockTaken = false;
        try
        {
          Monitor.Enter(this, ref lockTaken);
          if (this.m_aEventSinkHelpers == null)
            return;
          // The loop reads count once and stops right after RemoveAt, so it never indexes the list
          // after the list has shrunk.
          int count = this.m_aEventSinkHelpers.Count;
          int index = 0;
          if (0 >= count)
            return;
          do
          {
            _IRawEvents_SinkHelper aEventSinkHelper = (_IRawEvents_SinkHelper) this.m_aEventSinkHelpers[index];
            // Delegate Equals compares the target and the method. Removing a handler therefore
            // removes only the first helper with an equal delegate, and a handler added twice
            // needs two removes.
            if (aEventSinkHelper.m_EventReceivedDelegate != null && aEventSinkHelper.m_EventReceivedDelegate.Equals(value))
            {
              this.m_aEventSinkHelpers.RemoveAt(index);
              this.m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
              // If other helpers remain, the connection point stays. Example: with two handlers,
              // the first remove sees count 2 and stops here. The second remove sees count 1,
              // releases the connection point and clears the state, so the next add runs Init
              // again.
              if (count > 1)
                break;
              Marshal.ReleaseComObject(this.m_ConnectionPoint);
              this.m_ConnectionPoint = null;
              this.m_aEventSinkHelpers = null;
              break;
            }
            ++index;
          }
          while (index < count);
        }
        finally
        {
          if (lockTaken)
            Monitor.Exit(this);
        }
      }
    }

    /// <summary>
    /// The container must implement IConnectionPointContainer; otherwise this cast throws.
    /// </summary>
    public _IRawEvents_EventProvider(object container) => this.m_wkConnectionPointContainer = new WeakReference((IConnectionPointContainer) container, false);

    public void Dispose()
    {
      this.DetachAll();
      GC.SuppressFinalize(this);
    }
  }
