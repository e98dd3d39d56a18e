/*
 * Entry point from a video input to its profiles. The single property returns an IVideoProfiles
 * COM collection, which can be indexed or enumerated.
 */
namespace Ixdalin.VideoSDK.ONVIFLib;

using Ixdalin.VideoSDK.ONVIFLib;
using global::System;
using global::System.Runtime.CompilerServices;
using global::System.Runtime.InteropServices;

[ComImport]
[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
[Guid("BBC635BE-29DA-40D2-A52A-A0916683EC4D")]
public interface IVideoInputWithProfiles
  {
    [DispId(1)]
    IVideoProfiles VideoProfiles
    {
      [DispId(1)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.Interface)]
      get;
    }
  }
