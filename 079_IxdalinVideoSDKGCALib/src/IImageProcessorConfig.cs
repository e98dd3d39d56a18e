/*
 * Declares a native configuration object whose only member returns its content as bytes;
 * IImageProcessorConfigFactory.CreateConfigurationFromType hands out such objects.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Ixdalin.VideoSDK.MediaDatabase;
using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VideoSDK.GCALib
{
    [ComImport()]
    [Guid("87D0C3A1-01D4-4DF1-B287-9EBD2CA9FC1D")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IImageProcessorConfig
    {
        [DispId(1)]
        byte[] Buffer
        {
            // The getter returns a SAFEARRAY of unsigned bytes, which interop turns into a managed
            // byte[].
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UI1)]
            get;
        }
    }
}
