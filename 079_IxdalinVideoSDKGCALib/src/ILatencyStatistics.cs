/*
 * Declares a read-only set of stream statistics: signed 64-bit millisecond latencies, unsigned
 * 64-bit frame counters and a revision value. ILatencyStatisticsEstimator hands out such an
 * object, and ILatencyStatisticsReceiver takes one in.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VideoSDK.GCALib
{
    [ComImport()]
    [Guid("B85D51D7-ADD5-430D-B5D0-ED1B224B973D")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface ILatencyStatistics
    {
        [DispId(1)]
        Int64 ArrivalLatencyInMs
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        [DispId(2)]
        Int64 DecodingLatencyInMs
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        /// <summary>
        /// The frame counters are UInt64, so once one passes 9,223,372,036,854,775,807 a cast to
        /// long throws in a checked context and turns negative otherwise.
        /// </summary>
        [DispId(3)]
        UInt64 ReceivedFrames
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        [DispId(4)]
        UInt64 DecodedFrames
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        [DispId(5)]
        UInt64 RenderedFrames
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        [DispId(6)]
        UInt64 DroppedFrames
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        /// <summary>
        /// Revision has only a getter like every other member here, so nothing in this interface
        /// lets a caller reset or write any of these values.
        /// </summary>
        [DispId(7)]
        UInt64 Revision
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        [DispId(8)]
        Int64 ArrivalLatencyStdDevInMs
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
    }
}
