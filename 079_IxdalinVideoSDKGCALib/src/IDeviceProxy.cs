/*
 * Declares a native COM object that hands out other interfaces by identifier and accepts two
 * parameterless commands.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VideoSDK.GCALib
{
    [ComImport]
    [Guid("6334CB61-79B5-4F92-A98F-30C017804F2D")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IDeviceProxy
    {
        /// <summary>
        /// The identifier travels as a BSTR and the result comes back as a raw IUnknown, so callers
        /// cast it to the ComImport interface they want, which runs a QueryInterface.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetInterface([In,MarshalAs(UnmanagedType.BStr)] string UUID);
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Disconnect();
        [DispId(15)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AcknowledgeAlarm();
    }
}
