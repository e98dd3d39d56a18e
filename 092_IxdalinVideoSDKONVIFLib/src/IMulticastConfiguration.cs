/*
 * Read-only COM view of a multicast setting: an address returned as a BSTR string, a port, a TTL
 * and an auto-start flag. There are no setters, so these values cannot be changed through this
 * interface; IVideoEncoderConfiguration.Multicast returns it.
 */
namespace Ixdalin.VideoSDK.ONVIFLib;

using Ixdalin.VideoSDK.ONVIFLib;
using global::System;
using global::System.Runtime.CompilerServices;
using global::System.Runtime.InteropServices;

[ComImport]
[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
[Guid("7CC0169D-6566-45FB-AEE4-FC701A9D5CB4")]
public interface IMulticastConfiguration
  {
    [DispId(1)]
    string Address
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [DispId(1)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
    }

    [DispId(2)]
    int Port
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [DispId(2)]
      get;
    }

    [DispId(3)]
    int TTL
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [DispId(3)]
      get;
    }

    [DispId(4)]
    bool AutoStart
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [DispId(4)]
      get;
    }
  }
