/*
 * Declares a native live stream that extends IDataStream with settings for multicast, encoder,
 * coding, filters, volume, lip sync, protocol, key frames and timing. Every setting can be read
 * and written except MediaType, which is read-only, and a Stop call takes a filter object. Filters
 * and timing helpers pass as COM pointers, so the stream and the caller share the same native
 * objects.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using Ixdalin.VideoSDK.MediaDatabase;

namespace Ixdalin.VideoSDK.GCALib
{
    [ComImport()]
    [Guid("5C091D36-AB8D-419D-AFEA-DFBBDADBDC5F")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface ILiveDataStream : IDataStream
    {
        [DispId(1)]
        bool Multicast
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        [DispId(2)]
        int Encoder
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        [DispId(3)]
        CodingEnum Coding
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        /// <summary>
        /// Filter is typed as object and marshaled as a bare IUnknown, so any COM object can be
        /// assigned, and callers reading it back must cast it to the interface they need.
        /// </summary>
        [DispId(8)]
        object Filter
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.IUnknown)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.IUnknown)]
            set;
        }
        /// <summary>
        /// Volume, like Encoder, is a plain int, and the interface defines no range for it.
        /// </summary>
        [DispId(9)]
        int Volume
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        /// <summary>
        /// MetaDataFilter uses the same IUnknown marshaling as Filter, in both directions.
        /// </summary>
        [DispId(10)]
        object MetaDataFilter
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.IUnknown)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.IUnknown)]
            set;
        }
        [DispId(11)]
        bool EnableLipSync
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        [DispId(12)]
        StreamingProtocolEnum Protocol
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        /// <summary>
        /// KeyFrameMode is an int rather than an enum, so the interface gives no names for its
        /// values.
        /// </summary>
        [DispId(13)]
        int KeyFrameMode
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        /// <summary>
        /// Stop takes a filter object as IUnknown, marshaled the same way as the Filter and
        /// MetaDataFilter properties.
        /// </summary>
        [DispId(14)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Stop([In, MarshalAs(UnmanagedType.IUnknown)] object pFilter);
        /// <summary>
        /// MediaType has only a getter, so managed code cannot set it through this interface.
        /// </summary>
        [DispId(15)]
        MediaTypeEnum MediaType
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        /// <summary>
        /// TimeModel and TimingReceiver use ITimeModel and IMediaItemTimingReceiver from the
        /// MediaDatabase namespace and are marshaled as typed interface pointers, so no cast is
        /// needed when reading them.
        /// </summary>
        [DispId(16)]
        ITimeModel TimeModel
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }
        [DispId(17)]
        IMediaItemTimingReceiver TimingReceiver
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }
    }
}
