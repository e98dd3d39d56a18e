/*
 * Gives access to a device's certificates through one read-only Certificates getter at DispId 1.
 */
namespace Ixdalin.VideoSDK.GCALib
{
    using Ixdalin.VideoSDK.Device;
    
    
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.GuidAttribute("990BCFF0-E498-4867-A026-5356843089A0")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IDeviceInfo3
    {

        /// <summary>
        /// The getter returns an interface pointer that the runtime wraps as Certificates. DispIds
        /// restart at 1 because this interface does not extend IDeviceInfo2.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        Certificates Certificates {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            get;
        }
    }
}
