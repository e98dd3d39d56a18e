/*
 * Managed sink advised on the connection point. It receives each EventReceived call and passes it
 * to its stored delegate, and it holds the cookie the provider needs for Unadvise.
 */
namespace Ixdalin.VideoSDK.ONVIFLib;

using Ixdalin.VideoSDK.Device;
using Ixdalin.VideoSDK.ONVIFLib;
using global::System;
using global::System.Runtime.InteropServices;

[ClassInterface(ClassInterfaceType.None)]
[TypeLibType(TypeLibTypeFlags.FHidden)]
public sealed class _IRawEvents_SinkHelper : _IRawEvents
{
    public int m_dwCookie;

    public _IRawEvents_EventReceivedEventHandler m_EventReceivedDelegate;

    public void EventReceived(OnvifDeviceProxy pEventSource, string Message)
    {
      // Reading the field into a local means the null check and the call use the same delegate,
      // even if the field is cleared in between.
      _IRawEvents_EventReceivedEventHandler eventReceivedDelegate = this.m_EventReceivedDelegate;
      if (eventReceivedDelegate == null)
        return;
      eventReceivedDelegate(pEventSource, Message);
    }

    internal _IRawEvents_SinkHelper()
    {
      this.m_dwCookie = 0;
      this.m_EventReceivedDelegate = null;
    }
  }
