/*
 * Read-only COM view of a video source: its token, an integer frame rate, and its resolution
 * returned as a Resolution value. IVideoSourceConfiguration.VideoSource leads here.
 */
namespace Ixdalin.VideoSDK.ONVIFLib;

using Ixdalin.VideoSDK.ONVIFLib;
using global::System;
using global::System.Runtime.CompilerServices;
using global::System.Runtime.InteropServices;

[ComImport]
[Guid("6C69FCB1-C048-429D-BB89-4654E8A17218")]
[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
public interface IVideoSource
  {
    [DispId(1)]
    string Token
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.BStr)]
      [DispId(1)]
      get;
    }

    [DispId(2)]
    int Framerate
    {
      [DispId(2)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
    }

    [DispId(3)]
    Resolution Resolution
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [DispId(3)]
      get;
    }
  }
