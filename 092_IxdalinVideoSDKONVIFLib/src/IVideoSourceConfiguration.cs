/*
 * Read-only COM view of a source configuration: its token and name, the IVideoSource it draws
 * from, and Bounds as a Rectangle. IVideoProfile.SourceConfiguration returns this object, and the
 * source itself is reached by following VideoSource.
 */
namespace Ixdalin.VideoSDK.ONVIFLib;

using Ixdalin.VideoSDK.ONVIFLib;
using global::System;
using global::System.Runtime.CompilerServices;
using global::System.Runtime.InteropServices;

[ComImport]
[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
[Guid("52EF7145-1239-4B96-8145-C35953941024")]
public interface IVideoSourceConfiguration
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
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.BStr)]
      [DispId(2)]
      get;
    }

    [DispId(3)]
    IVideoSource VideoSource
    {
      [DispId(3)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.Interface)]
      get;
    }

    [DispId(4)]
    Rectangle Bounds
    {
      [DispId(4)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
    }
  }
