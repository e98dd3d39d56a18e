/*
 * Collection of IVideoProfile objects usable from both early-bound and late-bound callers. The
 * indexer is the default member at DispId 0, and Count gives the number of items. GetEnumerator
 * sits at DispId -4, the standard dispatch id for _NewEnum.
 */
namespace Ixdalin.VideoSDK.ONVIFLib;

using Ixdalin.VideoSDK.ONVIFLib;
using global::System;
using global::System.Collections;
using global::System.Runtime.CompilerServices;
using global::System.Runtime.InteropServices;

[ComImport]
[Guid("4553CFC9-7D5F-4F36-A6A3-AC0020D9C3D4")]
[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
public interface IVideoProfiles : IEnumerable
  {
    [DispId(0)]
    IVideoProfile this[[In] int Index]
    {
      [TypeLibFunc(TypeLibFuncFlags.FDefaultCollelem)]
      [DispId(0)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.Interface)]
      get;
    }

    /// <summary>
    /// The custom marshaler wraps the COM enumerator as a .NET IEnumerator, which is what lets
    /// foreach walk the collection.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [DispId(-4)]
    [TypeLibFunc(TypeLibFuncFlags.FRestricted)]
    new IEnumerator GetEnumerator();

    [DispId(1)]
    int Count
    {
      [DispId(1)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
    }
  }
