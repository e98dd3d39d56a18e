/*
 * Reads identity and capability data of a device: a GUID, two flags for IP camera and PTZ support,
 * and every URL the device reports. The interface does not derive from another info interface, so
 * each IDeviceInfo interface is queried by its own GUID and may be unsupported on a given object.
 */
namespace Ixdalin.VideoSDK.GCALib
{
    
    
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.GuidAttribute("16A2AFAE-F302-4719-A5B7-5F69F904A196")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IDeviceInfo2
    {
        
        /// <summary>
        /// System.Guid marshals by value as the 16-byte native GUID.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        System.Guid ID {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        bool IPCamera {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        bool PTZ {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            get;
        }
        
        /// <summary>
        /// The SAFEARRAY of BSTRs becomes a new managed string array on each read, so changes made
        /// to that array do not reach the device object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        string[] AllURLs {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.SafeArray, SafeArraySubType=System.Runtime.InteropServices.VarEnum.VT_BSTR)] 
            [System.Runtime.InteropServices.DispIdAttribute(4)]
            get;
        }
    }
}
