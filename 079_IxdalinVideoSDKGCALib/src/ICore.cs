/*
 * Declares five dual calls on a native core object: Startup, Shutdown with a synchronous flag, a
 * statistic lookup by name, a read of all statistics, and a global statistics reset. Every call
 * reaches the native object by vtable slot or by DispId 1 to 5, so the order and the DispIds must
 * stay as declared.
 */
namespace Ixdalin.VideoSDK.GCALib
{
    
    
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.GuidAttribute("39BBF37F-8C62-4BE8-8ECB-414CB139CE59")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface ICore
    {
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        void Startup();
        
        /// <summary>
        /// Synchronous marshals as a VARIANT_BOOL; the native Shutdown decides what each value
        /// does.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        void Shutdown(
                    [System.Runtime.InteropServices.InAttribute()] bool Synchronous);

        /// <summary>
        /// Name travels as a BSTR, and the result comes back as an IStatistic interface pointer
        /// wrapped by the runtime.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        IStatistic GetStatisticsValue(
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name);

        /// <summary>
        /// This call takes no arguments and returns the IStatistics object in one call instead of
        /// one lookup per name.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        IStatistics GetAllStatisticsValues();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        void GlobalStatisticsReset();
    }
}
