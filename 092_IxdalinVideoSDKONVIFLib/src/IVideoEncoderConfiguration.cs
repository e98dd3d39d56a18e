/*
 * Read-only COM view of one encoder setup within a video profile. It gives the setup's identity
 * (Token, Name), its codec (Encoding, Resolution, Quality), rate limits in VideoRateControl, codec
 * details in VideoCodecConfiguration, multicast settings and a session timeout. RateControl and
 * Config return structs, and C# copies a struct returned by a property. Editing a returned
 * VideoRateControl or VideoCodecConfiguration therefore changes only the local copy and leaves the
 * COM object as it was.
 */
namespace Ixdalin.VideoSDK.ONVIFLib;

using Ixdalin.VideoSDK.GCALib;
using Ixdalin.VideoSDK.ONVIFLib;
using global::System;
using global::System.Runtime.CompilerServices;
using global::System.Runtime.InteropServices;

[ComImport]
[Guid("52049F57-ABED-4239-A46F-3F2EAEAE5881")]
[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
public interface IVideoEncoderConfiguration
  {
    [DispId(1)]
    string Token
    {
      [DispId(1)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
    }

    [DispId(2)]
    string Name
    {
      [DispId(2)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
    }

    [DispId(3)]
    CodingEnum Encoding
    {
      [DispId(3)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
    }

    [DispId(4)]
    Resolution Resolution
    {
      [DispId(4)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
    }

    [DispId(5)]
    double Quality
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [DispId(5)]
      get;
    }

    [DispId(6)]
    VideoRateControl RateControl
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [DispId(6)]
      get;
    }

    [DispId(7)]
    VideoCodecConfiguration Config
    {
      [DispId(7)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
    }

    /// <summary>
    /// Unlike the struct-valued properties above, this returns an interface pointer to a live COM
    /// object.
    /// </summary>
    [DispId(8)]
    IMulticastConfiguration Multicast
    {
      [DispId(8)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.Interface)]
      get;
    }

    [DispId(9)]
    int SessionTimeout
    {
      [DispId(9)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
    }
  }
