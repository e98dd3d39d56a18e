/*
 * Declares a read-only native event: a kind from EventTypeEnum, three integer values and one
 * string. Every member has only a getter, so managed code can read an event but not change it
 * through this interface.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Ixdalin.VideoSDK.MediaDatabase;
using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VideoSDK.GCALib
{
    [ComImport()]
    [Guid("201E2018-710D-4620-94E6-C5CAA670C00B")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IEvent
    {
        /// <summary>
        /// The five dispatch ids are consecutive, and late-bound callers look members up by these
        /// exact values, so they must stay as the native type library assigns them.
        /// </summary>
        [DispId(1610743808)]
        EventTypeEnum Type
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        [DispId(1610743809)]
        int Alarm
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        [DispId(1610743810)]
        int State
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        [DispId(1610743811)]
        int NValue
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        [DispId(1610743812)]
        string StrValue
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }
}
