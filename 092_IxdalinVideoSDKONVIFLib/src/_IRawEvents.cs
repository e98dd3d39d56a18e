/*
 * Dispatch-only outgoing event interface. The COM object calls EventReceived with the sending
 * OnvifDeviceProxy and a message string, and _IRawEvents_SinkHelper implements it to forward each
 * call to a managed delegate.
 */
namespace Ixdalin.VideoSDK.ONVIFLib;

using Ixdalin.VideoSDK.Device;
using Ixdalin.VideoSDK.ONVIFLib;
using global::System;
using global::System.Runtime.CompilerServices;
using global::System.Runtime.InteropServices;

[ComImport]
[Guid("FBCF9BFF-5079-4942-9B51-512EB22396AE")]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[TypeLibType(TypeLibTypeFlags.FDispatchable)]
public interface _IRawEvents
  {
    [DispId(1)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void EventReceived([In] [MarshalAs(UnmanagedType.Interface)] OnvifDeviceProxy pEventSource, [In] [MarshalAs(UnmanagedType.BStr)] string Message);
  }
