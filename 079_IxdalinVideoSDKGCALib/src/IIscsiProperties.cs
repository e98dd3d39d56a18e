/*
 * Declares a native object with a single write-only string property.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VideoSDK.GCALib
{
    [ComImport()]
    [Guid("D1448C27-5715-4415-A452-C1FE075E04F4")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IIscsiProperties
    {
        /// <summary>
        /// Only a setter exists, so the value can be passed in as a BSTR but never read back
        /// through this interface.
        /// </summary>
        [DispId(1)]
        string GlobalIScsiTargetPassword
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: MarshalAs(UnmanagedType.BStr)]
            [param: In]
            set;
        }
    }
}
