/*
 * Gathers module lifetime plumbing, native imports and a dense Levenberg–Marquardt least-squares
 * core, all around shared static state. Startup and exit helpers count live registrations in fq,
 * guard the exit path with exitGuard and domainRegistered, and keep a reference-counted sync
 * object (syncDepth) that must exist before the 128-byte exit lists are set up. Managed objects
 * reach native structs through GC handle cells: a 32-bit integer at a fixed offset that must be
 * allocated before its target is set or read, and freed last. RunLevenbergMarquardt prepares work
 * buffers and status fields in an LmState block and passes them to ok. LmParameterSolve,
 * QrFactorize, QrSolve and EuclideanNorm carry out the damped step, the pivoted QR factorization,
 * the rotation update and a scaled norm, with their matrices stored column by column.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
using System.Threading;



#pragma warning disable 626


internal unsafe partial class Module1
{
    /// <summary>
    /// OnAppDomainExit swaps this from 0 to 1 with Interlocked.Exchange, so only the first caller
    /// runs its body. ResetExitGuard puts it back to 0, which lets a later exit run again.
    /// </summary>
    [FixedAddressValueType]
    internal static int exitGuard;

    /// <summary>
    /// Each of the four progress-state fields has its own reset method, which stores
    /// Core.Progress.State.NoProgress.
    /// </summary>
    [FixedAddressValueType]
    internal static Core.Progress.State loadProgressState;

    [FixedAddressValueType]
    internal static bool exitPending;

    [FixedAddressValueType]
    internal static Core.Progress.State initProgressState;

    /// <summary>
    /// While this is 0, OnAppDomainExit returns at once and fq is not decremented.
    /// </summary>
    [FixedAddressValueType]
    internal static int domainRegistered;

    [FixedAddressValueType]
    internal static Core.Progress.State unloadProgressState;

    [FixedAddressValueType]
    internal static Core.Progress.State registerProgressState;

    /// <summary>
    /// _initatexit_app_domain sets this to 32, the 128 allocated bytes divided into four-byte
    /// slots.
    /// </summary>
    [FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;

    /// <summary>
    /// Begin and end pointers hold the same encoded value right after _initatexit_app_domain, which
    /// marks the list as empty.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate *<void>* __onexitbegin_app_domain;

    [FixedAddressValueType]
    internal static unsafe delegate *<void>* __onexitend_app_domain;

    /// <summary>
    /// GetManagedValue treats null as "nothing stored". SetManagedValue and EnsureSyncObject set it
    /// to null before handing a new object to mt.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe void* managedValueHandle;

    /// <summary>
    /// Reference count for the sync object. EnsureSyncObject raises it, and ReleaseSyncRef and
    /// ReleaseSyncRefOnFailure lower it, calling mv when it reaches 0. Every increment must be
    /// matched by exactly one decrement.
    /// </summary>
    [FixedAddressValueType]
    internal static int syncDepth;

    /// <summary>
    /// Without a DllImport, this Unmanaged declaration is bound to a native entry point when the
    /// module loads, not by P/Invoke lookup.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* _getFiberPtrId();

    [DllImport("msvcr120d", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void _amsg_exit(int _RetCode);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void __security_init_cookie();

    /// <summary>
    /// kernel32 Sleep blocks the calling thread for the given number of milliseconds.
    /// </summary>
    [DllImport("kernel32", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void Sleep(uint milliseconds);

    /// <summary>
    /// Overloads of pl take a message string, optionally with an exception.
    /// TryInitializeNativeModule passes the message it reads back from the language-support handle
    /// cell.
    /// </summary>
    [DllImport("ijwhost", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void pl(string _reason, Exception e);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("ijwhost", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void pl(string _reason);

    [DllImport("ijwhost", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void pm();

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("ijwhost", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void pn(Exception e, Exception third);

    [DllImport("ijwhost", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void po(EventHandler ev);

    [DllImport("msvcr120d", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void _cexit();

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("msvcr120d", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void terminate();

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("msvcr120d", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* _encode_pointer(void* p);

    [DllImport("msvcr120d", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* _decode_pointer(void* p);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("msvcr120d", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* _encoded_null();

    /// <summary>
    /// ThisCall imports pass the native object as _this first, so the first argument must point to
    /// a live object of the stated layout.
    /// </summary>
    [DllImport("msvcp120d", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern std.locale.facet* pq(std.locale.facet* _this);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("msvcp120d", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    public static extern std.ah* pr(std.ah* _this, std.ah* _X);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("msvcp120d", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void ps(std.ah* _this);

    [DllImport("msvcp120d", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern sbyte* pt(std.ah* _this);

    /// <summary>
    /// The @ escapes the C# keyword. RegisterFacet asks it for 8 bytes, one node of two 4-byte
    /// pointers, and checks the result for null.
    /// </summary>
    [DllImport("msvcr120d", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* @new(uint _Size);

    [DllImport("msvcr120d", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void delete(void* _Ptr);

    [DllImport("msvcr120d", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void pu(void* _Ptr);

    [DllImport("msvcp120d", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void pv(int _Param_no);

    [DllImport("msvcp120d", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void pw(int _Param_no);

    [DllImport("msvcp120d", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern std.exception* px(std.exception* _this, std.exception* _Other);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("msvcp120d", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void py(std.exception* _this);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("msvcr120d", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void abort();

    [DllImport("ucrtbased", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* _ExceptionPointers);

    [DllImport("msvcr120d", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint pz(sbyte* _Str);

    /// <summary>
    /// MarshalAs(UnmanagedType.U1) on a return marshals the bool as one byte, so only the low byte
    /// of the native result decides true or false.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("msvcp120d", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern bool qa(int* _Stat0, int* _Stat1);

    [DllImport("msvcp120d", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int qb();

    [DllImport("msvcp120d", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern bool qc(std.ios_base* _this);

    [DllImport("msvcp120d", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int qd(std.ios_base* _this);

    [DllImport("msvcp120d", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int qe(std.ios_base* _this);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("msvcp120d", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int qe(std.ios_base* _this, int _Newvalue);

    [DllImport("msvcp120d", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern std.ar* qf(std.ar* _this);

    [DllImport("msvcp120d", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void qg(std.dc* _this);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("msvcp120d", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    public static extern std.ah* pr(std.ah* _this);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("msvcp120d", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    public static extern std.ah* pr(std.ah* _this, sbyte* str, uint length);

    [DllImport("msvcp120d", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void qh(std.at* _this, int optsize, [MarshalAs(UnmanagedType.U1)] bool insert);

    [DllImport("msvcp120d", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern std.au* qi(std.at* _this);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("msvcp120d", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    public static extern std.ar* qj(std.ar* _this, double _Val);

    [DllImport("msvcp120d", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern std.ar* qk(std.ar* _this);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("msvcp120d", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    public static extern std.dc* ql(std.dc* _this, sbyte* str, int precision, int fmtflags, int caps);

    [DllImport("msvcp120d", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void qm(std.dc* _this);

    [DllImport("msvcp120d", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int qn(std.au* _this, sbyte ch);

    [DllImport("msvcp120d", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void qo(std.au* _this);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("msvcp120d", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    public static extern sbyte qp(std.at* _this);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("msvcp120d", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    public static extern std.NativeMovable* qq(std.NativeMovable* _this, std.NativeMovable* buf);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("msvcp120d", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void qr(std.au* _this);

    [DllImport("msvcp120d", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern std.ar* qs(std.at* _this);

    [DllImport("msvcp120d", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void qt(std.ar* _this);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("msvcp120d", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int qu(std.au* _this, sbyte* _Ptr, int _Count);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("ucrtbased", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int __CxxQueryExceptionSize();

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("ucrtbased", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int __CxxDetectRethrow(void* _ExcPtr);

    [DllImport("ucrtbased", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern double fabs(double x);

    [DllImport("ucrtbased", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void __CxxUnregisterExceptionObject(void* ArgPList, int FrameBased);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("ucrtbased", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int __CxxExceptionFilter(void* ppExcept, void* pType, int adjectives, void* pfn);

    /// <summary>
    /// memset and memcpy take byte counts as uint. M_zero and M_assign pass rows times columns
    /// times 8, the size of a double.
    /// </summary>
    [DllImport("ucrtbased", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* memset(void* s, int c, uint n);

    [DllImport("ucrtbased", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int __CxxRegisterExceptionObject(void* ptExcept, void* ptExcInfo);

    [DllImport("ucrtbased", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern double pow(double x, double y);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* qv(uint _Count);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("ucrtbased", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern double sqrt(double x);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("msvcr120d", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern bool qw();

    [DllImport("msvcp120d", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern sbyte* qx(std.exception* _this);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("ucrtbased", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* memcpy(void* s1, void* s2, uint n);

    /// <summary>
    /// Returns true whenever __native_dllmain_reason holds anything other than uint.MaxValue, so a
    /// recorded reason of 0 or 1 both give true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsDllMainReasonUnset()
    {
        return ((__native_dllmain_reason != uint.MaxValue) ? 1 : 0) != 0;
    }

    /// <summary>
    /// True only when the recorded reason is exactly 1.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsDllMainProcessAttach()
    {
        return ((__native_dllmain_reason == 1) ? 1 : 0) != 0;
    }

    /// <summary>
    /// True only when the recorded reason is exactly 0.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsDllMainProcessDetach()
    {
        return ((__native_dllmain_reason == 0) ? 1 : 0) != 0;
    }

    /// <summary>
    /// Same test as IsDllMainReasonUnset, applied to __native_vcclrit_reason: any value except
    /// uint.MaxValue gives true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsVcclrItReasonUnset()
    {
        return ((__native_vcclrit_reason != uint.MaxValue) ? 1 : 0) != 0;
    }

    /// <summary>
    /// True when the dllmain reason is uint.MaxValue, when the vcclrit reason is anything but
    /// uint.MaxValue, or when the dllmain reason is neither 0 nor 1. Example: dllmain reason 1 with
    /// vcclrit uint.MaxValue gives false, while a dllmain reason of 2 gives true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNativeStartupUnset()
    {
        return ((__native_dllmain_reason == uint.MaxValue || __native_vcclrit_reason != uint.MaxValue || __native_dllmain_reason != 1 && __native_dllmain_reason != 0) ? 1 : 0) != 0;
    }

    /// <summary>
    /// Ignores cookie and returns 0. The KeepAlive call on a boxed constant changes no state.
    /// </summary>
    internal static unsafe int NoOpExitCallback(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    /// <summary>
    /// True when lk() holds and fn is false, or when ll() holds, fp is false and the native startup
    /// state is still __uninitialized.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ShouldRunExitCleanup()
    {
        return (lk() && !fn) || (ll() && !fp && __native_startup_state == __enative_startup_state.__uninitialized);
    }

    /// <summary>
    /// Reports the fo flag unchanged.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNativeInitialized()
    {
        return fo;
    }

    /// <summary>
    /// Each reset helper from here through ResetLoadProgressState writes one field back to its
    /// starting value and does nothing else.
    /// </summary>
    internal static unsafe void ResetDomainRegistered()
    {
        domainRegistered = 0;
    }

    internal static unsafe void ResetExitGuard()
    {
        exitGuard = 0;
    }

    internal static unsafe void ClearExitPending()
    {
        exitPending = false;
    }

    internal static unsafe void ResetUnloadProgressState()
    {
        unloadProgressState = Core.Progress.State.NoProgress;
    }

    internal static unsafe void ResetInitProgressState()
    {
        initProgressState = Core.Progress.State.NoProgress;
    }

    internal static unsafe void ResetRegisterProgressState()
    {
        registerProgressState = Core.Progress.State.NoProgress;
    }

    internal static unsafe void ResetLoadProgressState()
    {
        loadProgressState = Core.Progress.State.NoProgress;
    }

    /// <summary>
    /// Needs a cell already allocated by CreateLanguageSupportHandle, because SetGcHandleTarget
    /// reads the handle from the first four bytes of language_support. The message is stored before
    /// lp runs.
    /// </summary>
    internal static unsafe void ReportAppDomainInitFailure(Core.LanguageSupport* language_support)
    {
        SetGcHandleTarget((GcHandleCell*)((nint)language_support), "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        lp();
    }

    /// <summary>
    /// Stores the unload-registration message in the handle cell, then wraps OnAppDomainExit in an
    /// EventHandler and gives it to po.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void ReportUnloadRegistrationFailure(Core.LanguageSupport* language_support)
    {
        SetGcHandleTarget((GcHandleCell*)((nint)language_support), "The C++ module failed to load during registration for the unload events.\n");
        po(new EventHandler(OnAppDomainExit));
    }

    /// <summary>
    /// CleanupAfterFailedRegistration reaches _app_exit_callback through this call.
    /// </summary>
    internal static unsafe void RunAppExitCallback()
    {
        _app_exit_callback();
    }

    /// <summary>
    /// Order matters: _exit_callback runs first, then fn is cleared. Only when fy is set does
    /// _cexit run, after which the startup state returns to __uninitialized and fy is cleared. fp
    /// is cleared last, and 0 is returned whatever cookie holds.
    /// </summary>
    internal static unsafe int RunExitCallbacks(void* cookie)
    {
        _exit_callback();
        fn = false;
        if (fy)
        {
            _cexit();
            __native_startup_state = __enative_startup_state.__uninitialized;
            fy = false;
        }
        fp = false;
        return 0;
    }

    /// <summary>
    /// Runs its body at most once per exitGuard cycle, and only after domainRegistered has been
    /// set. Later or concurrent calls fall through because Interlocked.Exchange returns 1 to them.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [PrePrepareMethod]
    internal static void OnAppDomainExit(object source, EventArgs arguments)
    {
        if (domainRegistered != 0 && Interlocked.Exchange(ref exitGuard, 1) == 0)
        {
            // The count is decremented and tested before the callback runs, so the decision to
            // call mg is fixed even if the callback changes state. Example: fq at 2 drops to 1 and
            // mg is skipped; fq at 1 drops to 0 and mg runs after the callback.
            bool flag = Interlocked.Decrement(ref fq) == 0;
            _app_exit_callback();
            if (flag)
            {
                mg();
            }
        }
    }

    /// <summary>
    /// Undoes the fq increment made by TryInitializeNativeModule, using the same rule as
    /// OnAppDomainExit: mg runs only when the count reaches 0.
    /// </summary>
    [DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static unsafe void CleanupAfterFailedRegistration(Core.LanguageSupport* language_support, Exception innerException)
    {
        try
        {
            bool flag = Interlocked.Decrement(ref fq) == 0;
            RunAppExitCallback();
            if (flag)
            {
                mg();
            }
        }
        catch (Exception ex)
        {
            // An exception thrown by the cleanup itself is reported to pn together with the
            // original innerException, so neither one is lost.
            pn(innerException, ex);
        }
        catch
        {
            // The untyped catch handles throws that are not System.Exception. The second argument
            // is then null.
            pn(innerException, null);
        }
    }

    /// <summary>
    /// Sets a default failure message, counts this registration in fq, then calls md. On any
    /// failure it rolls the count back and reports the message currently held in the handle cell
    /// through pl.
    /// </summary>
    [DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static unsafe void TryInitializeNativeModule(Core.LanguageSupport* language_support)
    {
        bool flag = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            SetGcHandleTarget((GcHandleCell*)((nint)language_support), "The C++ module failed to load.\n");
            // The empty try with work in its finally makes the increment and the flag assignment
            // run as one unit inside the constrained region, so flag is true exactly when fq was
            // raised.
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref fq);
                flag = true;
            }
            md(language_support);
        }
        catch (Exception ex)
        {
            // Cleanup runs only when the increment happened. Otherwise decrementing fq would drop
            // the count below the number of real registrations.
            if (flag)
            {
                CleanupAfterFailedRegistration(language_support, ex);
            }
            // The message is read back from the cell at this point, so it reflects whatever text
            // the cell holds when the failure is handled.
            pl(GetGcHandleTarget((GcHandleCell*)((nint)language_support)), ex);
        }
        catch
        {
            if (flag)
            {
                CleanupAfterFailedRegistration(language_support, null);
            }
            pl(GetGcHandleTarget((GcHandleCell*)((nint)language_support)), (Exception)null);
        }
    }

    /// <summary>
    /// Returns the same pointer so a caller can allocate the cell and keep using the struct in one
    /// expression.
    /// </summary>
    internal static unsafe Core.LanguageSupport* CreateLanguageSupportHandle(Core.LanguageSupport* language_support)
    {
        AllocGcHandleCell((GcHandleCell*)((nint)language_support));
        return language_support;
    }

    /// <summary>
    /// Must be the last use of the cell: SetGcHandleTarget or GetGcHandleTarget after this would
    /// read the zero written by FreeGcHandleCell.
    /// </summary>
    internal static unsafe void DisposeLanguageSupportHandle(Core.LanguageSupport* language_support)
    {
        FreeGcHandleCell((GcHandleCell*)((nint)language_support));
    }

    /// <summary>
    /// GCHandle.Alloc(null) creates a normal handle with no target. Its value is narrowed to 32
    /// bits and stored in the first four bytes of the struct, which the Set, Get and Free helpers
    /// read back.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe GcHandleCell* AllocGcHandleCell(GcHandleCell* language_support)
    {
        IntPtr pointer = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(int*)language_support = pointer.ToInt32();
        return language_support;
    }

    /// <summary>
    /// Frees the handle, then zeroes the cell so the struct no longer records a handle. Converting
    /// that zero back into a GCHandle throws, so only a new allocation makes the cell usable again.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void FreeGcHandleCell(GcHandleCell* language_support)
    {
        IntPtr intPtr = new IntPtr(*(int*)((nint)((nint)language_support + 0)));
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Free();
        *(int*)((nint)((nint)language_support + 0)) = 0;
    }

    /// <summary>
    /// Replacing the target drops this cell's reference to the previous string. The cell pointer is
    /// returned unchanged.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe GcHandleCell* SetGcHandleTarget(GcHandleCell* language_support, string t)
    {
        IntPtr intPtr = new IntPtr(*(int*)((nint)((nint)language_support + 0)));
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Target = t;
        return language_support;
    }

    /// <summary>
    /// Returns null when no target has been set since AllocGcHandleCell.
    /// </summary>
    internal static unsafe string GetGcHandleTarget(GcHandleCell* language_support)
    {
        IntPtr intPtr = new IntPtr(*(int*)((nint)((nint)language_support + 0)));
        GCHandle gCHandle = (GCHandle)intPtr;
        return (string)gCHandle.Target;
    }

    /// <summary>
    /// Returns the GCHandle struct rebuilt from managedValueHandle, boxed as a ValueType, not the
    /// object it refers to. The result is null when the pointer is null.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe ValueType GetManagedValue()
    {
        if (managedValueHandle != null)
        {
            IntPtr intPtr = new IntPtr(managedValueHandle);
            return GCHandle.FromIntPtr(intPtr);
        }
        return null;
    }

    /// <summary>
    /// The pointer is cleared before mt receives the value.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void SetManagedValue(object value)
    {
        managedValueHandle = null;
        mt(value);
    }

    /// <summary>
    /// True only when mu() returns a non-null object.
    /// </summary>
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsSyncObjectCreated()
    {
        return ((mu() != null) ? 1 : 0) != 0;
    }

    /// <summary>
    /// On first use a new object is handed to mt and the depth restarts at 0. Every call then adds
    /// one. Example: with no object, one call leaves syncDepth at 1; a second call makes it 2.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void EnsureSyncObject()
    {
        if (!IsSyncObjectCreated())
        {
            object value = new object();
            managedValueHandle = null;
            mt(value);
            syncDepth = 0;
        }
        ++syncDepth;
    }

    /// <summary>
    /// Must pair with a prior EnsureSyncObject. Example: syncDepth 1 drops to 0 and mv runs; from 2
    /// it drops to 1 and nothing else happens.
    /// </summary>
    [DebuggerStepThrough]
    internal static void ReleaseSyncRef()
    {
        --syncDepth;
        if (syncDepth == 0)
        {
            mv();
        }
    }

    /// <summary>
    /// Locks the object returned by mu(). Monitor.Enter throws ArgumentNullException if that is
    /// null, so EnsureSyncObject must have run first.
    /// </summary>
    [DebuggerStepThrough]
    internal static void EnterSyncLock()
    {
        Monitor.Enter(mu());
    }

    /// <summary>
    /// Must run on the thread that holds the lock from EnterSyncLock. Otherwise Monitor.Exit throws
    /// SynchronizationLockException.
    /// </summary>
    [DebuggerStepThrough]
    internal static void ExitSyncLock()
    {
        Monitor.Exit(mu());
    }

    /// <summary>
    /// Returns false and takes no lock when no sync object exists, so TryExitSyncLock should only
    /// follow a true result.
    /// </summary>
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool TryEnterSyncLock()
    {
        bool result = false;
        if (IsSyncObjectCreated())
        {
            Monitor.Enter(mu());
            result = true;
        }
        return result;
    }

    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool TryExitSyncLock()
    {
        bool result = false;
        if (IsSyncObjectCreated())
        {
            Monitor.Exit(mu());
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Always raises syncDepth through EnsureSyncObject, even when it returns false. Callers
    /// balance that with ReleaseSyncRefOnFailure.
    /// </summary>
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool EnsureAndCheckSync()
    {
        EnsureSyncObject();
        return IsSyncObjectCreated();
    }

    /// <summary>
    /// Same decrement-and-release logic as ReleaseSyncRef.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void ReleaseSyncRefOnFailure()
    {
        --syncDepth;
        if (syncDepth == 0)
        {
            mv();
        }
    }

    /// <summary>
    /// Runs only when the sync object exists after EnsureAndCheckSync. It sets up a 128-byte block
    /// with 32 slots, stores the encoded pointer as both the start (gd) and end (ge), sets the size
    /// gc, and returns 1. Otherwise it returns 0 and allocates nothing.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe int _initatexit_m()
    {
        bool flag = true;
        int result = 0;
        if (EnsureAndCheckSync() == flag)
        {
            // Marshal.AllocHGlobal throws OutOfMemoryException on failure rather than returning
            // zero.
            IntPtr intPtr = Marshal.AllocHGlobal(128);
            gd = (delegate *<void>*)_encode_pointer(intPtr.ToPointer());
            ge = gd;
            gc = 32U;
            result = 1;
        }
        return result;
    }

    /// <summary>
    /// Same setup as _initatexit_m, but for the app-domain list fields. It returns 1 even when the
    /// sync object is missing and nothing was allocated.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe int _initatexit_app_domain()
    {
        bool flag = true;
        if (EnsureAndCheckSync() == flag)
        {
            IntPtr intPtr = Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (delegate *<void>*)_encode_pointer(intPtr.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32U;
        }
        return 1;
    }

    /// <summary>
    /// Copies nothing from _Right and returns _this as it is.
    /// </summary>
    [SpecialName]
    internal static unsafe std._Container_base_aux* AssignContainerBase(std._Container_base_aux* _this, std._Container_base_aux* _Right)
    {
        return _this;
    }

    /// <summary>
    /// The string member sits 12 bytes into the object. pt reads it and its pointer is returned
    /// directly.
    /// </summary>
    internal static unsafe sbyte* GetLogicErrorMessage(std.logic_error* _this)
    {
        sbyte* result = pt((std.ah*)((nint)_this + 12));
        return result;
    }

    /// <summary>
    /// Uses the same 12-byte offset and the same pt call as GetLogicErrorMessage.
    /// </summary>
    internal static unsafe sbyte* GetRuntimeErrorMessage(std.runtime_error* _this)
    {
        sbyte* result = pt((std.ah*)((nint)_this + 12));
        return result;
    }

    /// <summary>
    /// Any nonzero result from _atexit_m_appdomain ends the process through abort, so a function
    /// that cannot be registered is never silently skipped.
    /// </summary>
    internal static unsafe void _AtModuleExit_m(delegate *<void> pf)
    {
        if (_atexit_m_appdomain(pf) != 0)
        {
            abort();
        }
    }

    /// <summary>
    /// Node layout is the next pointer at offset 0 and the facet pointer at offset 4, the 8 bytes
    /// RegisterFacet requests.
    /// </summary>
    internal static unsafe std._Fac_node* InitFacNode(std._Fac_node* _this, std._Fac_node* _Nextarg, std.locale.facet* _Facptrarg)
    {
        *(std._Fac_node**)_this = _Nextarg;
        *(std.locale.facet**)((nint)_this + 4) = _Facptrarg;
        return _this;
    }

    /// <summary>
    /// Walks the list headed by hz and releases every node, leaving hz null. pw(0) runs only when
    /// pv(0) completed, because locked is set inside the same finally block as pv.
    /// </summary>
    internal static unsafe void _Fac_tidy_m()
    {
        std._Fac_node* ptr;
        bool locked = false;
        int num = 0;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                pv(num);
                locked = true;
            }
            while (hz != null)
            {
                // The head is saved before hz moves to the next node at offset 0, so the old head
                // can still be released after it leaves the list.
                ptr = hz;
                hz = *(std._Fac_node**)hz;
                DeleteFacNode(ptr, 1U);
            }
        }
        finally
        {
            if (locked)
            {
                pw(num);
            }
        }
    }

    /// <summary>
    /// Always calls nx. The memory is released only when bit 0 of delete_flags is set, and the
    /// pointer is returned either way.
    /// </summary>
    internal static unsafe void* DeleteFacNode(std._Fac_node* _this, uint delete_flags)
    {
        nx(_this);
        if ((delete_flags & 1u) != 0u)
        {
            delete((void*)_this);
        }
        return (void*)_this;
    }

    /// <summary>
    /// When hz is null, the cleanup _Fac_tidy_m is registered to run at module exit first. The new
    /// node is then pushed at the head with the old head as its next pointer.
    /// </summary>
    internal static unsafe void RegisterFacet(std.locale.facet* facptr)
    {
        if (hz == null)
        {
            _AtModuleExit_m(&_Fac_tidy_m);
        }
        std._Fac_node* ptr = (std._Fac_node*)@new(8u);
        // constructed turns true only after the node fields are written. If that step throws, the
        // finally block releases the 8 bytes from @new.
        bool constructed = false;
        std._Fac_node* result;
        try
        {
            if (ptr != null)
            {
                *(std._Fac_node**)ptr = hz;
                *(std.locale.facet**)((nint)ptr + 4) = facptr;
                result = ptr;
            }
            else
            {
                result = null;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)ptr);
            }
        }
        hz = result;
    }

    /// <summary>
    /// Copies nothing from _Right and returns _this as it is.
    /// </summary>
    [SpecialName]
    internal static unsafe std.NativeAssignable* AssignLocaleBc(std.NativeAssignable* _this, std.NativeAssignable* _Right)
    {
        return _this;
    }

    /// <summary>
    /// Resolves through the module that defines Core.ThisModule.
    /// </summary>
    [DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle()
    {
        return typeof(Core.ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// The pointer value is treated as a 32-bit metadata method token, resolved in this module, and
    /// returned as that method's native entry point.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe delegate *<void*> ResolveMethodPointer(delegate *<void*> methodToken)
    {
        ModuleHandle moduleHandle = GetThisModuleHandle();
        RuntimeMethodHandle runtimeMethodHandle = moduleHandle.ResolveMethodHandle((int)methodToken);
        IntPtr functionPointer = runtimeMethodHandle.GetFunctionPointer();
        return (delegate *<void*>)functionPointer.ToPointer();
    }

    /// <summary>
    /// Zeroes x*y doubles. Example: x=3, y=4 clears 96 bytes.
    /// </summary>
    internal static unsafe void M_zero(int x, int y, double* A)
    {
        memset((void*)A, 0, (uint)(x * 8 * y));
    }

    /// <summary>
    /// Builds an x by x identity. Diagonal entries sit at i*x+i, so for x=3 indices 0, 4 and 8 are
    /// set to 1.0.
    /// </summary>
    internal static unsafe void M_unit(int x, double* A)
    {
        M_zero(x, x, A);
        for (int i = 0; i < x; i++)
        {
            *(double*)((nint)A + (long)(i * x + i) * 8L) = 1.0;
        }
    }

    /// <summary>
    /// Copies A into B, so the destination is the last argument. Through memcpy the two regions
    /// must not overlap.
    /// </summary>
    internal static unsafe void M_assign(int x, int y, double* A, double* B)
    {
        memcpy((void*)B, (void*)A, (uint)(x * 8 * y));
    }

    /// <summary>
    /// Element-wise product of x entries. C may be the same array as A or B, because each index is
    /// read before it is written.
    /// </summary>
    internal static unsafe void M_mulelem(int x, double* A, double* B, double* C)
    {
        for (int i = 0; i < x; i++)
        {
            *(double*)((nint)C + (long)i * 8L) = *(double*)((nint)A + (long)i * 8L) * *(double*)((nint)B + (long)i * 8L);
        }
    }

    /// <summary>
    /// Overwrites B's diagonal with diag and leaves all off-diagonal entries unchanged; nothing is
    /// summed.
    /// </summary>
    internal static unsafe void M_diagadd(int x, double* diag, double* B)
    {
        for (int i = 0; i < x; i++)
        {
            *(double*)((nint)B + (long)(i * x + i) * 8L) = *(double*)((nint)diag + (long)i * 8L);
        }
    }

    /// <summary>
    /// Zeroes the two ints at offsets 64 and 68. Offset 64 is the slot SetLmEvaluate fills. Then oh
    /// runs with a null control argument.
    /// </summary>
    internal static unsafe LmState* InitLmState(LmState* __this)
    {
        *(int*)((nint)((nint)__this + 64)) = 0;
        *(int*)((nint)((nint)__this + 68)) = 0;
        oh(__this, null);
        return __this;
    }

    /// <summary>
    /// LmState fields by offset: doubles at 0, 8, 16, 24 and 32 go to ok, offset 40 receives the
    /// residual norm, 48 stores n_par, the int at 52 is multiplied by n+1, 56 is a counter reset to
    /// 0, and 60 is the status this method returns.
    /// </summary>
    internal static unsafe int RunLevenbergMarquardt(LmState* __this, int m_dat, int n_par, double* par, double* fjac, double* min, double* max, void* settings)
    {
        int n = n_par;
        int m = m_dat;
        *(int*)((nint)((nint)__this + 48)) = n_par;
        // With no caller buffer, a local fjac is used for the call to ok and passed to pu at the
        // end. A caller-supplied fjac is instead rewritten afterwards with an n by n matrix.
        bool freeFjac = fjac == null;
        if (freeFjac)
        {
            // Counts above 536870911 would overflow uint when multiplied by 8, since 536870912*8
            // is 2^32, so uint.MaxValue is requested instead of a wrapped size.
            fjac = (double*)qv((uint)(((uint)(n * m) <= 536870911u) ? ((uint)(n * m) * 8u) : uint.MaxValue));
        }
        // Each request below is made only when the previous pointer is non-null, and wa1 also
        // needs fjac. The first null therefore leaves every later pointer null, including ipvt.
        // ipvt holds ints, so its limit is 1073741823 for 4-byte elements.
        double* fvec = (double*)qv((uint)(((uint)m <= 536870911u) ? (m * 8) : (-1)));
        double* diag = (fvec != null) ? (double*)qv((uint)(((uint)n <= 536870911u) ? (n * 8) : (-1))) : null;
        double* qtf = (diag != null) ? (double*)qv((uint)(((uint)n <= 536870911u) ? (n * 8) : (-1))) : null;
        double* wa1 = (qtf != null && fjac != null) ? (double*)qv((uint)(((uint)n <= 536870911u) ? (n * 8) : (-1))) : null;
        double* wa2 = (wa1 != null) ? (double*)qv((uint)(((uint)n <= 536870911u) ? (n * 8) : (-1))) : null;
        double* wa3 = (wa2 != null) ? (double*)qv((uint)(((uint)n <= 536870911u) ? (n * 8) : (-1))) : null;
        double* wa4 = (wa3 != null) ? (double*)qv((uint)(((uint)m <= 536870911u) ? (m * 8) : (-1))) : null;
        int* ipvt = (wa4 != null) ? (int*)qv((uint)(((uint)n <= 1073741823u) ? (n * 4) : (-1))) : null;
        // Status 9 is stored and returned without calling ok.
        if (ipvt == null)
        {
            *(int*)((nint)((nint)__this + 60)) = 9;
            return *(int*)((nint)((nint)__this + 60));
        }

        *(int*)((nint)((nint)__this + 60)) = 0;
        *(int*)((nint)((nint)__this + 56)) = 0;
        // Status and the counter at offset 56 start at 0. ok gets their addresses, the LmState
        // doubles, a size derived from the int at 52, all work buffers, the min and max bounds and
        // settings.
        ok(__this, m, n, par, fvec,
            *(double*)__this,
            *(double*)((nint)__this + 8),
            *(double*)((nint)__this + 16),
            *(int*)((nint)__this + 52) * (n + 1),
            *(double*)((nint)__this + 24),
            diag, 1,
            *(double*)((nint)__this + 32),
            (int*)((nint)__this + 60),
            (int*)((nint)__this + 56),
            fjac, ipvt, qtf, min, max, settings, wa1, wa2, wa3, wa4);
        *(double*)((nint)__this + 40) = EuclideanNorm(m, fvec);
        // After ok, the Euclidean norm of fvec is stored at offset 40. Any negative status left by
        // ok, such as -1, is replaced with 10 before returning.
        if (*(int*)((nint)((nint)__this + 60)) < 0)
        {
            *(int*)((nint)((nint)__this + 60)) = 10;
        }
        // For a caller-supplied fjac, builds the permutation matrix P from ipvt and the upper
        // triangle U from fjac, read with leading dimension m, then writes U*P back into fjac row
        // by row.
        if (!freeFjac)
        {
            double* permutation = (double*)qv((uint)(((uint)(n * n) <= 536870911u) ? ((uint)(n * n) * 8u) : uint.MaxValue));
            double* upper = (double*)qv((uint)(((uint)(n * n) <= 536870911u) ? ((uint)(n * n) * 8u) : uint.MaxValue));
            for (int row = 0; row < n; row++)
            {
                for (int col = 0; col < n; col++)
                {
                    // P[row][col] is 1 exactly when ipvt[row] equals col, so entries of ipvt must
                    // lie in 0..n-1.
                    permutation[n * row + col] = (ipvt[row] == col) ? 1.0 : 0.0;
                    upper[n * row + col] = (col < row) ? 0.0 : fjac[m * col + row];
                }
            }
            double* product = (double*)qv((uint)(((uint)(n * n) <= 536870911u) ? ((uint)(n * n) * 8u) : uint.MaxValue));
            for (int i = 0; i < n; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    double sum = 0.0;
                    for (int k = 0; k < n; k++)
                    {
                        // Column j of the product is the column k of U with ipvt[k] equal to j.
                        // Example: n=2, ipvt {1,0} swaps U's two columns.
                        sum += upper[i * n + k] * permutation[k * n + j];
                    }
                    product[i * n + j] = sum;
                }
            }
            // Only the first n*n entries of fjac are replaced; any entries beyond that keep their
            // values.
            for (int i = 0; i < n * n; i++)
            {
                fjac[i] = product[i];
            }
            pu((void*)product);
            pu((void*)permutation);
            pu((void*)upper);
        }
        // Each work buffer goes to pu. fjac goes only when it was obtained here, so a caller's
        // array is left to the caller.
        pu((void*)fvec);
        pu((void*)diag);
        pu((void*)qtf);
        if (freeFjac)
        {
            pu((void*)fjac);
        }
        pu((void*)wa1);
        pu((void*)wa2);
        pu((void*)wa3);
        pu((void*)wa4);
        pu((void*)ipvt);
        // The status is both kept at offset 60 and returned.
        return *(int*)((nint)((nint)__this + 60));
    }

    /// <summary>
    /// Finds the damping parameter par so that the scaled step norm ||diag*x|| is within 10% of
    /// delta. It uses the pivoted upper triangle in r (column j at r+j*ldr), ipvt and qtb. x
    /// receives the step, sdiag comes from QrSolve, and wa1 and wa2 are scratch.
    /// </summary>
    internal static unsafe void LmParameterSolve(int n, double* r, int ldr, int* ipvt, double* diag, double* qtb, double delta, double* par, double* x, double* sdiag, double* wa1, double* wa2)
    {
        double p1 = 0.1;
        double p001 = 0.001;
        // nsing becomes the index of the first zero on R's diagonal. Entries of wa1 from there on
        // are zeroed. Example: n=3 with diagonal (2,0,5) gives nsing=1 and keeps only qtb[0].
        int nsing = n;
        for (int j = 0; j < n; j++)
        {
            wa1[j] = qtb[j];
            if (r[j * ldr + j] == 0.0 && nsing == n)
            {
                nsing = j;
            }
            if (nsing < n)
            {
                wa1[j] = 0.0;
            }
        }
        // Back substitution over the leading nsing by nsing block gives the undamped
        // (Gauss–Newton) step in pivoted order.
        for (int j = nsing - 1; j >= 0; j--)
        {
            wa1[j] = wa1[j] / r[j + ldr * j];
            double value = wa1[j];
            for (int i = 0; i < j; i++)
            {
                wa1[i] -= r[j * ldr + i] * value;
            }
        }
        // Undoes the column pivoting: position j in the pivoted order belongs to variable ipvt[j].
        for (int j = 0; j < n; j++)
        {
            x[ipvt[j]] = wa1[j];
        }
        int iter = 0;
        for (int j = 0; j < n; j++)
        {
            wa2[j] = diag[j] * x[j];
        }
        double dxnorm = EuclideanNorm(n, wa2);
        double fp = dxnorm - delta;
        // An undamped step whose scaled norm is at most 1.1*delta is accepted with par=0. Example:
        // delta=1 and dxnorm=1.05 give fp=0.05, which returns at once.
        if (fp <= p1 * delta)
        {
            *par = 0.0;
            return;
        }

        double parl = 0.0;
        double temp;
        // A nonzero lower bound parl is computed only when R has full rank; otherwise parl stays
        // 0. It comes from a forward solve with R's transpose on the normalized scaled step.
        if (nsing >= n)
        {
            for (int j = 0; j < n; j++)
            {
                wa1[j] = diag[ipvt[j]] * wa2[ipvt[j]] / dxnorm;
            }
            for (int j = 0; j < n; j++)
            {
                double sum = 0.0;
                for (int i = 0; i < j; i++)
                {
                    sum += r[j * ldr + i] * wa1[i];
                }
                wa1[j] = (wa1[j] - sum) / r[j + ldr * j];
            }
            temp = EuclideanNorm(n, wa1);
            parl = fp / delta / temp / temp;
        }
        // wa1 becomes R-transpose times qtb, divided by diag in pivoted order. Its norm over delta
        // gives the upper bound paru.
        for (int j = 0; j < n; j++)
        {
            double sum = 0.0;
            for (int i = 0; i <= j; i++)
            {
                sum += r[j * ldr + i] * qtb[i];
            }
            wa1[j] = sum / diag[ipvt[j]];
        }
        double gnorm = EuclideanNorm(n, wa1);
        double paru = gnorm / delta;
        // A zero gradient would make paru 0. It is replaced by 1E-38 divided by the smaller of
        // delta and 0.1.
        if (paru == 0.0)
        {
            paru = 1E-38 / ((delta <= p1) ? delta : p1);
        }
        *par = (*par >= parl) ? *par : parl;
        *par = (*par <= paru) ? *par : paru;
        // par has just been clamped into [parl, paru]. If it is still 0, the ratio gnorm/dxnorm is
        // used as the start.
        if (*par == 0.0)
        {
            *par = gnorm / dxnorm;
        }
        // Each pass solves the damped system, measures the step and stops on convergence or after
        // the tenth correction. At most 11 calls to QrSolve are made.
        while (true)
        {
            // A par of 0 is raised to the larger of 1E-38 and 0.001*paru so the damping term stays
            // positive.
            if (*par == 0.0)
            {
                *par = (1E-38 >= p001 * paru) ? 1E-38 : (p001 * paru);
            }
            temp = sqrt(*par);
            for (int j = 0; j < n; j++)
            {
                wa1[j] = temp * diag[j];
            }
            // QrSolve rewrites the lower triangle and diagonal handling of r and fills sdiag. The
            // strict upper triangle of R is kept for the next pass.
            QrSolve(n, r, ldr, ipvt, wa1, qtb, x, sdiag, wa2);
            for (int j = 0; j < n; j++)
            {
                wa2[j] = diag[j] * x[j];
            }
            dxnorm = EuclideanNorm(n, wa2);
            double previousFp = fp;
            fp = dxnorm - delta;
            // Stops when |fp| is within 0.1*delta, when parl is 0 and fp is negative and not
            // increasing, or when iter reaches 10.
            if (fabs(fp) <= p1 * delta || (parl == 0.0 && fp <= previousFp && previousFp < 0.0) || iter == 10)
            {
                break;
            }
            // Newton correction: a forward solve using sdiag and the strict lower part of r from
            // QrSolve on the normalized scaled step, turned into parc.
            for (int j = 0; j < n; j++)
            {
                wa1[j] = diag[ipvt[j]] * wa2[ipvt[j]] / dxnorm;
            }
            for (int j = 0; j < n; j++)
            {
                wa1[j] = wa1[j] / sdiag[j];
                for (int i = j + 1; i < n; i++)
                {
                    wa1[i] -= r[j * ldr + i] * wa1[j];
                }
            }
            temp = EuclideanNorm(n, wa1);
            double parc = fp / delta / temp / temp;
            // A step that is too long (fp>0) raises parl to par, and one too short lowers paru.
            // The new par is never below parl.
            if (fp > 0.0)
            {
                parl = (parl >= *par) ? parl : *par;
            }
            else if (fp < 0.0)
            {
                paru = (paru <= *par) ? paru : *par;
            }
            *par = (parl >= *par + parc) ? parl : (*par + parc);
            iter++;
        }
    }

    /// <summary>
    /// Householder QR of the m by n column-major matrix a, with optional column pivoting when pivot
    /// is nonzero. On return a holds the reflection vectors on and below the diagonal and R above
    /// it, rdiag holds R's diagonal, acnorm holds the original column norms, and ipvt holds the
    /// permutation, written only when pivoting.
    /// </summary>
    internal static unsafe void QrFactorize(int m, int n, double* a, int pivot, int* ipvt, double* rdiag, double* acnorm, double* wa)
    {
        double p05 = 0.05;
        for (int j = 0; j < n; j++)
        {
            acnorm[j] = EuclideanNorm(m, a + j * m);
            rdiag[j] = acnorm[j];
            wa[j] = rdiag[j];
            if (pivot != 0)
            {
                ipvt[j] = j;
            }
        }
        // Only min(m,n) reflections are needed; a column past that has no rows left below its
        // diagonal.
        int minmn = (m <= n) ? m : n;
        for (int j = 0; j < minmn; j++)
        {
            if (pivot != 0)
            {
                // Picks the remaining column with the largest partial norm in rdiag. The strict
                // comparison keeps the earliest column on ties.
                int kmax = j;
                for (int k = j + 1; k < n; k++)
                {
                    if (rdiag[k] > rdiag[kmax])
                    {
                        kmax = k;
                    }
                }
                if (kmax != j)
                {
                    for (int i = 0; i < m; i++)
                    {
                        double swap = a[j * m + i];
                        a[j * m + i] = a[kmax * m + i];
                        a[kmax * m + i] = swap;
                    }
                    // rdiag[j] and wa[j] are copied over without keeping kmax's old values,
                    // because column j's entries are recomputed below.
                    rdiag[kmax] = rdiag[j];
                    wa[kmax] = wa[j];
                    int pivotSwap = ipvt[j];
                    ipvt[j] = ipvt[kmax];
                    ipvt[kmax] = pivotSwap;
                }
            }
            double ajnorm = EuclideanNorm(m - j, a + (j * m + j));
            // A zero subcolumn needs no reflection. Its diagonal entry is recorded as 0 and the
            // rest of the matrix is left unchanged.
            if (ajnorm == 0.0)
            {
                rdiag[j] = 0.0;
                continue;
            }
            // The sign follows a[j][j] so adding 1.0 below never cancels. Example: subcolumn (3,4)
            // has norm 5 and scales to (0.6,0.8); the diagonal becomes 1.6 and rdiag[j] ends as
            // -5.
            if (a[j * m + j] < 0.0)
            {
                ajnorm = -ajnorm;
            }
            for (int i = j; i < m; i++)
            {
                a[j * m + i] = a[j * m + i] / ajnorm;
            }
            a[j * m + j] = a[j * m + j] + 1.0;
            // Applies the reflection to each later column k: the dot product with the vector,
            // divided by its leading entry, sets how much of the vector is subtracted.
            for (int k = j + 1; k < n; k++)
            {
                double sum = 0.0;
                for (int i = j; i < m; i++)
                {
                    sum += a[j * m + i] * a[k * m + i];
                }
                double temp = sum / a[j + m * j];
                for (int i = j; i < m; i++)
                {
                    a[k * m + i] -= temp * a[j * m + i];
                }
                // Downdates column k's partial norm by removing the row-j entry, clamping 1-t*t at
                // 0. When the ratio to the last exact norm in wa[k] shrinks past the 1.2E-16 test,
                // the norm is recomputed from row j+1 down and wa[k] is refreshed.
                if (pivot != 0 && rdiag[k] != 0.0)
                {
                    temp = a[m * k + j] / rdiag[k];
                    temp = (0.0 >= 1.0 - temp * temp) ? 0.0 : (1.0 - temp * temp);
                    rdiag[k] = rdiag[k] * sqrt(temp);
                    temp = rdiag[k] / wa[k];
                    if (p05 * temp * temp <= 1.2E-16)
                    {
                        rdiag[k] = EuclideanNorm(m - j - 1, a + (m * k + j + 1));
                        wa[k] = rdiag[k];
                    }
                }
            }
            // R's diagonal entry is minus the signed norm, matching the reflection applied above.
            rdiag[j] = -ajnorm;
        }
    }

    /// <summary>
    /// Solves the least-squares system formed by R (pivoted by ipvt) stacked with the diagonal
    /// matrix diag, using qtb as the right-hand side. The step is written to x, the diagonal of the
    /// new triangular factor to sdiag, and its off-diagonal part to the strict lower triangle of r.
    /// The strict upper triangle of R is left intact.
    /// </summary>
    internal static unsafe void QrSolve(int n, double* r, int ldr, int* ipvt, double* diag, double* qtb, double* x, double* sdiag, double* wa)
    {
        double p25 = 0.25;
        double p5 = 0.5;
        // Copies R's upper triangle into the lower one, saves R's diagonal in x and copies qtb
        // into wa. This lets the original R diagonal be restored at the end of each column.
        for (int j = 0; j < n; j++)
        {
            for (int i = j; i < n; i++)
            {
                r[j * ldr + i] = r[i * ldr + j];
            }
            x[j] = r[j * ldr + j];
            wa[j] = qtb[j];
        }
        for (int j = 0; j < n; j++)
        {
            // A zero scaling entry adds nothing for that column, so no rotations are done for it.
            if (diag[ipvt[j]] != 0.0)
            {
                for (int k = j; k < n; k++)
                {
                    sdiag[k] = 0.0;
                }
                sdiag[j] = diag[ipvt[j]];
                double qtbpj = 0.0;
                for (int k = j; k < n; k++)
                {
                    if (sdiag[k] == 0.0)
                    {
                        continue;
                    }
                    int kk = k + ldr * k;
                    double cos;
                    double sin;
                    // Rotation coefficients come from the cotangent or tangent, whichever has
                    // magnitude at most 1, so the square root stays bounded. Example: r[kk]=3 and
                    // sdiag[k]=4 give cotan 0.75, sin 0.8, cos 0.6, and r[kk] becomes 5.
                    if (fabs(r[kk]) < fabs(sdiag[k]))
                    {
                        double cotan = r[kk] / sdiag[k];
                        sin = p5 / sqrt(p25 + p25 * cotan * cotan);
                        cos = sin * cotan;
                    }
                    else
                    {
                        double tan = sdiag[k] / r[kk];
                        cos = p5 / sqrt(p25 + p25 * tan * tan);
                        sin = cos * tan;
                    }
                    r[kk] = cos * r[kk] + sin * sdiag[k];
                    // The right-hand side is rotated with the same pair, using qtbpj as the extra
                    // row's entry.
                    double temp = cos * wa[k] + sin * qtbpj;
                    qtbpj = -sin * wa[k] + cos * qtbpj;
                    wa[k] = temp;
                    for (int i = k + 1; i < n; i++)
                    {
                        temp = cos * r[k * ldr + i] + sin * sdiag[i];
                        sdiag[i] = -sin * r[k * ldr + i] + cos * sdiag[i];
                        r[k * ldr + i] = temp;
                    }
                }
            }
            // The new diagonal moves into sdiag and R's diagonal is restored from x. This keeps R
            // reusable across the repeated calls from LmParameterSolve.
            sdiag[j] = r[j * ldr + j];
            r[j * ldr + j] = x[j];
        }
        // As in LmParameterSolve, the first zero in sdiag stops the solve and zeroes the remaining
        // right-hand entries.
        int nsing = n;
        for (int j = 0; j < n; j++)
        {
            if (sdiag[j] == 0.0 && nsing == n)
            {
                nsing = j;
            }
            if (nsing < n)
            {
                wa[j] = 0.0;
            }
        }
        // Back substitution with sdiag on the diagonal and the rotated entries in r, then
        // unpivoting through ipvt.
        for (int j = nsing - 1; j >= 0; j--)
        {
            double sum = 0.0;
            for (int i = j + 1; i < nsing; i++)
            {
                sum += r[j * ldr + i] * wa[i];
            }
            wa[j] = (wa[j] - sum) / sdiag[j];
        }
        for (int j = 0; j < n; j++)
        {
            x[ipvt[j]] = wa[j];
        }
    }

    /// <summary>
    /// Sums squares in three magnitude bands, each scaled against its own largest entry where
    /// needed, so very small or very large entries neither underflow nor overflow when squared.
    /// With n=0 the loop does not run and the result is 0.
    /// </summary>
    internal static unsafe double EuclideanNorm(int n, double* v)
    {
        double rdwarf = 3.834E-20;
        double s1 = 0.0;
        double s2 = 0.0;
        double s3 = 0.0;
        double x1max = 0.0;
        double x3max = 0.0;
        // The large-band limit shrinks as n grows, so the sum of up to n mid-band squares stays
        // finite.
        double agiant = 1.304E+19 / n;
        for (int i = 0; i < n; i++)
        {
            double xabs = fabs(v[i]);
            // Mid band: strictly between rdwarf and agiant, summed directly. Example: (3,4) adds
            // to s2=25 and the result is 5.
            if (xabs > rdwarf && xabs < agiant)
            {
                s2 += xabs * xabs;
            }
            else if (xabs > rdwarf)
            {
                // A new maximum rescales the running sum to that maximum: s1 becomes 1 plus the
                // old sum times the squared ratio of old to new maximum.
                if (xabs > x1max)
                {
                    double temp = x1max / xabs;
                    s1 = 1.0 + s1 * temp * temp;
                    x1max = xabs;
                }
                else
                {
                    double temp = xabs / x1max;
                    s1 += temp * temp;
                }
            }
            else if (xabs > x3max)
            {
                double temp = x3max / xabs;
                s3 = 1.0 + s3 * temp * temp;
                x3max = xabs;
            }
            else if (xabs != 0.0)
            {
                double temp = xabs / x3max;
                s3 += temp * temp;
            }
        }
        double norm;
        // If any large entry appeared, the mid band is folded in at the large scale and small
        // entries are left out. Otherwise mid and small are combined, and small entries alone
        // decide the result only when the mid band is empty.
        if (s1 != 0.0)
        {
            norm = x1max * sqrt(s1 + s2 / x1max / x1max);
        }
        else if (s2 != 0.0)
        {
            if (s2 >= x3max)
            {
                norm = sqrt(s2 * (1.0 + x3max / s2 * (x3max * s3)));
            }
            else
            {
                norm = sqrt(x3max * (s2 / x3max + x3max * s3));
            }
        }
        else
        {
            norm = x3max * sqrt(s3);
        }
        return norm;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsSentryOk(std.ar.sentry* _this)
    {
        // The sentry's flag is the byte at offset 4. Any nonzero byte counts as true.
        bool result = *(byte*)((nint)_this + 4) != 0;
        return result;
    }

    /// <summary>
    /// Ignores every input except info and always reports failure with -1.
    /// </summary>
    internal static unsafe void MarkEvaluationFailed(LMEvaluate* __this, double* par, int m_dat, double* fvec, int* info, void* settings)
    {
        *info = -1;
    }

    /// <summary>
    /// Zeroes offset 68 and stores eval at offset 64 before oh runs, so oh sees the evaluator
    /// already in place.
    /// </summary>
    internal static unsafe LmState* InitLmStateWithEvaluate(LmState* __this, LMEvaluate* eval, LMControl* control)
    {
        *(int*)((nint)((nint)__this + 68)) = 0;
        SetLmEvaluate(__this, eval);
        oh(__this, control);
        return __this;
    }

    /// <summary>
    /// Writes the same offset-64 slot that InitLmState zeroes.
    /// </summary>
    internal static unsafe void SetLmEvaluate(LmState* __this, LMEvaluate* eval)
    {
        *(LMEvaluate**)((nint)__this + 64) = eval;
    }

    /// <summary>
    /// The handler keeps its handle cell 4 bytes in. AllocEvaluateHandle must have prepared that
    /// cell before a target is set.
    /// </summary>
    internal static unsafe void SetHandlerTarget(Ixdalin.SelfCalibration.Mathmatics.LmEvaluateHandler* __this, Ixdalin.SelfCalibration.Mathmatics.LevenbergMarquardt callback)
    {
        SetLmTarget((EvaluateHandleCell*)((nint)__this + 4), callback);
    }

    /// <summary>
    /// Clearing the target drops the handle's reference to the callback object. The handle itself
    /// stays allocated.
    /// </summary>
    internal static unsafe void ClearHandlerTarget(Ixdalin.SelfCalibration.Mathmatics.LmEvaluateHandler* __this)
    {
        SetLmTarget((EvaluateHandleCell*)((nint)__this + 4), null);
    }

    /// <summary>
    /// Calls Evaluate on the managed object held in the handle with par, m_dat and fvec. A false
    /// result sets info to -1; true leaves info unchanged. settings is not used. A missing target
    /// makes the call throw NullReferenceException.
    /// </summary>
    internal static unsafe void InvokeEvaluate(Ixdalin.SelfCalibration.Mathmatics.LmEvaluateHandler* __this, double* par, int m_dat, double* fvec, int* info, void* settings)
    {
        bool flag = GetLmTarget((EvaluateHandleCell*)((nint)__this + 4)).Evaluate(par, m_dat, fvec);
        if (!flag)
        {
            *info = -1;
        }
    }

    /// <summary>
    /// Always releases the GC handle. The memory is released only when bit 0 of delete_flags is
    /// set.
    /// </summary>
    internal static unsafe void* DisposeEvaluateHandler(Ixdalin.SelfCalibration.Mathmatics.LmEvaluateHandler* __this, uint delete_flags)
    {
        ReleaseEvaluateHandle(__this);
        if ((delete_flags & 1u) != 0u)
        {
            delete((void*)__this);
        }
        return (void*)__this;
    }

    internal static unsafe void ReleaseEvaluateHandle(Ixdalin.SelfCalibration.Mathmatics.LmEvaluateHandler* __this)
    {
        FreeEvaluateHandle((EvaluateHandleCell*)((nint)__this + 4));
    }

    /// <summary>
    /// Same scheme as AllocGcHandleCell: a normal handle with no target, stored as a 32-bit int at
    /// the start of the cell.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe EvaluateHandleCell* AllocEvaluateHandle(EvaluateHandleCell* cell)
    {
        IntPtr pointer = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(int*)cell = pointer.ToInt32();
        return cell;
    }

    /// <summary>
    /// Frees the handle and zeroes the cell. Set or Get afterwards would convert zero back into a
    /// GCHandle, which throws.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void FreeEvaluateHandle(EvaluateHandleCell* cell)
    {
        IntPtr intPtr = new IntPtr(*(int*)cell);
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Free();
        *(int*)cell = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe EvaluateHandleCell* SetLmTarget(EvaluateHandleCell* cell, Ixdalin.SelfCalibration.Mathmatics.LevenbergMarquardt t)
    {
        IntPtr intPtr = new IntPtr(*(int*)cell);
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Target = t;
        return cell;
    }

    /// <summary>
    /// The cast throws InvalidCastException if the target is not a LevenbergMarquardt, and it
    /// yields null when no target is set.
    /// </summary>
    internal static unsafe Ixdalin.SelfCalibration.Mathmatics.LevenbergMarquardt GetLmTarget(EvaluateHandleCell* cell)
    {
        IntPtr intPtr = new IntPtr(*(int*)cell);
        GCHandle gCHandle = (GCHandle)intPtr;
        return (Ixdalin.SelfCalibration.Mathmatics.LevenbergMarquardt)gCHandle.Target;
    }
}
