/*
 * Dual COM interface with two calls that take no arguments, dispatched by ids 1 and 2. A failing
 * HRESULT from either call reaches managed callers as an exception.
 */
namespace Ixdalin.VideoSDK.ONVIFLib;

using Ixdalin.VideoSDK.ONVIFLib;
using global::System;
using global::System.Runtime.CompilerServices;
using global::System.Runtime.InteropServices;

[ComImport]
[Guid("FB6BF413-BAEB-4E39-B3FC-8B9EE199A939")]
[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
public interface IHomePosition
  {
    [DispId(1)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void GotoHomePosition();

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(2)]
    void SetHomePosition();
  }
