/*
 * Creates image processor configurations: the caller passes an ImgProcConfigTypeEnum value and
 * gets back an IImageProcessorConfig, whose Buffer then yields that configuration's bytes.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Ixdalin.VideoSDK.MediaDatabase;
using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VideoSDK.GCALib
{
    [ComImport()]
    [Guid("8C44CFDA-99BC-4B5A-869D-30C688610221")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IImageProcessorConfigFactory
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IImageProcessorConfig CreateConfigurationFromType([In] ImgProcConfigTypeEnum Value);
    }
}
