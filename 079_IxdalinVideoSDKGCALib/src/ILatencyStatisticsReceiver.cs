/*
 * Accepts an ILatencyStatistics object from the caller, such as one returned by
 * ILatencyStatisticsEstimator.LatencyStatistics.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VideoSDK.GCALib
{
    [ComImport()]
    [Guid("FA5EAD6A-ED6C-4D84-8E76-687D7097F250")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface ILatencyStatisticsReceiver
    {
        /// <summary>
        /// The property is write-only, so the object handed in cannot be read back through this
        /// interface.
        /// </summary>
        [DispId(1)]
        ILatencyStatistics LatencyStatistics
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: MarshalAs(UnmanagedType.Interface)]
            [param: In]
            set;
        }
    }
}
