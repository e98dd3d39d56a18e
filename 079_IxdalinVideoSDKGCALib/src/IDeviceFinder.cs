/*
 * Starts and stops device detection on a native finder object.
 */
namespace Ixdalin.VideoSDK.GCALib
{
    
    
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.GuidAttribute("A7210310-4678-465C-9D86-7116EDB4C236")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IDeviceFinder
    {
        
        /// <summary>
        /// Timeout defaults to 0. That default is a constant compiled into each calling assembly,
        /// so changing it here does not affect callers until they are rebuilt.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        void StartDetect(
                    [System.Runtime.InteropServices.InAttribute()] int Timeout=0);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        void StopDetect();
    }
}
