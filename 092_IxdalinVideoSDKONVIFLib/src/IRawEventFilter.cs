/*
 * Readable and writable filter text and its dialect, held by a COM object. Each getter and setter
 * pair shares one DispId, which is how a dispatch property joins its get and put. IRawEventConfig
 * returns two of these objects.
 */
namespace Ixdalin.VideoSDK.ONVIFLib;

using Ixdalin.VideoSDK.ONVIFLib;
using global::System;
using global::System.Runtime.CompilerServices;
using global::System.Runtime.InteropServices;

[ComImport]
[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
[Guid("2ABFBC20-FD12-4CAD-A77F-C2AD4FEFCB30")]
public interface IRawEventFilter
  {
    [DispId(1)]
    string Filter
    {
      [DispId(1)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
      [DispId(1)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [param: In]
      [param: MarshalAs(UnmanagedType.BStr)]
      set;
    }

    [DispId(2)]
    string Dialect
    {
      [DispId(2)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
      [DispId(2)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [param: In]
      [param: MarshalAs(UnmanagedType.BStr)]
      set;
    }
  }
