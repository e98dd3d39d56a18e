/*
 * Declares a native object with one read-write flag.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VideoSDK.GCALib
{
    [ComImport()]
    [Guid("951A2CD8-2A30-4A0A-BB11-189D1BFB4F20")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IHardwareDecodingProperties
    {
        /// <summary>
        /// As a bool in a COM interface this value is marshaled as VARIANT_BOOL by default, so the
        /// native side sees -1 for true and 0 for false.
        /// </summary>
        [DispId(1)]
        bool HardwareDecodingEnabled
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
    }

}
