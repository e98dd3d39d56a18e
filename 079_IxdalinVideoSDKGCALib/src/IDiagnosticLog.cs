/*
 * Declares a native logging object that takes a target file name and a size, and then accepts
 * messages.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VideoSDK.GCALib
{
    [ComImport()]
    [Guid("AE4FDBA6-2DDA-4936-979B-15DEB268D9BC")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IDiagnosticLog
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetLogFilenameAndSize([In, MarshalAs(UnmanagedType.BStr)] string Filename, [In] int Size);
        /// <summary>
        /// Every text argument is marshaled as a BSTR and LogLevel as a plain int; the interface
        /// defines no range or names for the level values.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void LogMessage([In, MarshalAs(UnmanagedType.BStr)] string ClassName, [In, MarshalAs(UnmanagedType.BStr)] string FunctionName, [In, MarshalAs(UnmanagedType.BStr)] string Type, [In] int LogLevel, [In, MarshalAs(UnmanagedType.BStr)] string Message);
    }
}
