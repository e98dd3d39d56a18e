/*
 * Read-only COM view of an event configuration. It holds two IRawEventFilter objects, one for the
 * topic expression and one for message content, plus a properties string. The filter objects have
 * setters, so a filter is edited through the object returned here and not through this interface.
 */
namespace Ixdalin.VideoSDK.ONVIFLib;

using Ixdalin.VideoSDK.ONVIFLib;
using global::System;
using global::System.Runtime.CompilerServices;
using global::System.Runtime.InteropServices;

[ComImport]
[Guid("920801D2-1D6A-4388-903B-A8EE4B629D8D")]
[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
public interface IRawEventConfig
  {
    [DispId(1)]
    IRawEventFilter TopicExpression
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.Interface)]
      [DispId(1)]
      get;
    }

    [DispId(2)]
    IRawEventFilter MessageContent
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.Interface)]
      [DispId(2)]
      get;
    }

    [DispId(3)]
    string Properties
    {
      [DispId(3)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
    }
  }
