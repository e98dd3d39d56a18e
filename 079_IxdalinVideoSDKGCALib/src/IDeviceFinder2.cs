/*
 * Extends device detection with ProgID filters and an IsDetecting flag. StartDetect and StopDetect
 * are declared again with new and the same DispIds so they keep the first two vtable slots.
 * DispIds 3 to 6 are not used, and the added members take 7 to 9.
 */
namespace Ixdalin.VideoSDK.GCALib
{
    
    
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.GuidAttribute("A1EF2474-818F-422D-9D4D-22F55ED5AA5D")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IDeviceFinder2 : IDeviceFinder
    {
        
        /// <summary>
        /// The Timeout default of 0 is repeated here because a caller's default comes from the
        /// interface type it calls through, so the two declarations keep the same value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        new void StartDetect(
                    [System.Runtime.InteropServices.InAttribute()] int Timeout=0);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        new void StopDetect();
        
        /// <summary>
        /// Each call adds one ProgID as a BSTR. ClearProgIDFilter takes no argument, so filters are
        /// cleared together rather than one at a time.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        void AddProgIDFilter(
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string ProgID);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        void ClearProgIDFilter();

        /// <summary>
        /// True from StartDetect until the detection run ends or StopDetect is called.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        bool IsDetecting {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(9)]
            get;
        }
    }
}
