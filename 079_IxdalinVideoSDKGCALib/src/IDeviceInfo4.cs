/*
 * Reports a device's software version as a string through one read-only getter.
 */
namespace Ixdalin.VideoSDK.GCALib
{
    
    
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.GuidAttribute("7DD171C0-DA38-4468-BF66-1BF7C2616883")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IDeviceInfo4
    {
        
        /// <summary>
        /// The value arrives as a BSTR and is copied into a managed string, and a null BSTR becomes
        /// null. The DispId is 1 again because each info interface numbers its own members.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        string SoftwareVersion {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            get;
        }
    }
}
