/*
 * Signature of the managed handler that _IRawEvents_SinkHelper invokes for each EventReceived
 * callback.
 */
namespace Ixdalin.VideoSDK.ONVIFLib;

using Ixdalin.VideoSDK.Device;
using Ixdalin.VideoSDK.ONVIFLib;
using global::System;
using global::System.Runtime.InteropServices;

[ComVisible(false)]
public delegate void _IRawEvents_EventReceivedEventHandler([In] [MarshalAs(UnmanagedType.Interface)] OnvifDeviceProxy pEventSource, [In] [MarshalAs(UnmanagedType.BStr)] string Message);
