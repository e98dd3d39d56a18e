/*
 * One profile as seen over COM: a name, a token, a Fixed flag and the two configurations it binds.
 * The path runs from IVideoProfiles to this profile. From here it leads to SourceConfiguration and
 * then to IVideoSource, or to EncoderConfiguration. Everything is read-only, and the nested
 * objects are reached through interface pointers returned by the getters.
 */
namespace Ixdalin.VideoSDK.ONVIFLib;

using Ixdalin.VideoSDK.ONVIFLib;
using global::System;
using global::System.Runtime.CompilerServices;
using global::System.Runtime.InteropServices;

[ComImport]
[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
[Guid("E3D68772-B90F-4B81-ACA0-7D6151680BE9")]
public interface IVideoProfile
  {
    [DispId(1)]
    string Name
    {
      [DispId(1)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
    }

    [DispId(2)]
    string Token
    {
      [DispId(2)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
    }

    [DispId(3)]
    bool Fixed
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [DispId(3)]
      get;
    }

    [DispId(4)]
    IVideoSourceConfiguration SourceConfiguration
    {
      [DispId(4)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.Interface)]
      get;
    }

    [DispId(5)]
    IVideoEncoderConfiguration EncoderConfiguration
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.Interface)]
      [DispId(5)]
      get;
    }
  }
