/*
 * Declares a native settings object for load balancing: an on/off flag, a rate and a retention
 * time in milliseconds, and an upper and a lower load budget threshold. Every one of these can be
 * read and written.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VideoSDK.GCALib
{
    [ComImport()]
    [Guid("1143E293-6AB3-4F37-B0B9-CCF64320AFA4")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface ILoadBalancingConfig
    {
        [DispId(1)]
        bool Enabled
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        [DispId(2)]
        int BalancingRateInMs
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        /// <summary>
        /// Each threshold has its own setter, so changing both takes two calls, and the native
        /// object sees one new value before the other.
        /// </summary>
        [DispId(3)]
        int UpperLoadBudgetThreshold
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        [DispId(4)]
        int LowerLoadBudgetThreshold
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        /// <summary>
        /// The millisecond values are ints, so the longest time they can hold is 2,147,483,647 ms,
        /// about 24.8 days.
        /// </summary>
        [DispId(5)]
        int RetentionTimeInMs
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
    }
}
