/*
 * Declares COM interop types through which managed code reaches a native metadata object and
 * overlay interface. CameoMetaData is tied to CameoMetaDataClass by CoClass, so new
 * CameoMetaData() creates the registered class, whose integer MetaData is read through
 * _ICameoMetaData.
 */
namespace Ixdalin.VideoSDK.CameoLib
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// InterfaceIsIUnknown binds callers by vtable slot, so the DispId below plays no part in calls
    /// through this interface.
    /// </summary>
    [ComImport]
    [Guid("ED71279F-E1FA-46CA-9019-A17EB753FEE9")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _ICameoMetaData
    {
        [DispId(1)]
        int MetaData
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
    }

    [ComImport]
    [Guid("AE4E20D6-3B5C-4F07-BBEB-007A60A0F4F9")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class CameoMetaDataClass : _ICameoMetaData, CameoMetaData
    {
        /// <summary>
        /// extern with InternalCall leaves the getter body to the runtime, which forwards the call
        /// to the native object.
        /// </summary>
        public virtual extern int MetaData
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
    }

    [ComImport]
    [CoClass(typeof(CameoMetaDataClass))]
    [Guid("59406D90-6CF0-4809-94CB-E77F943E6C11")]
    public interface CameoMetaData : _ICameoMetaData
    {
    }

    /// <summary>
    /// Methods bind by vtable position, not DispId; keep Zoom, CaptureSingleFrame, TrackPosition in
    /// this order. IID not in these sources (a placeholder): ICameoOverlay's IID names another layout.
    /// </summary>
    [Guid("53B8182F-0004-4FD9-8FCB-930199CB2725")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _ICameoOverlay
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Zoom([In] short X, [In] short Y, [In] short Width, [In] short Height);

        /// <summary>
        /// The path is marshaled as a BSTR for the native call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CaptureSingleFrame([In, MarshalAs(UnmanagedType.BStr)] string FilePath, [In] ImageFormatEnum Format);

        /// <summary>
        /// These arguments are 32-bit ints, unlike Zoom's 16-bit shorts, and the declared widths
        /// must match the native slot.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void TrackPosition([In] int XDistance, [In] int YDistance, [In] int XWidth, [In] int YHeight);
    }
}
