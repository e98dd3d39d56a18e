/*
 * Produces a latency statistics object on request. The call takes no arguments and returns an
 * ILatencyStatistics as a typed interface pointer, so its values can be read without a cast.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VideoSDK.GCALib
{
    [ComImport()]
    [Guid("7F4EC269-FC53-4E86-AEE6-4B22FAAB3886")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface ILatencyStatisticsEstimator
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ILatencyStatistics LatencyStatistics();
    }
}
