/*
 * Reports the details of a device's network scan response as a single string.
 */
namespace Ixdalin.VideoSDK.GCALib
{
    
    
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.GuidAttribute("9595B605-6219-4B73-AF15-2D6B191B4E30")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IDeviceInfo6
    {

        /// <summary>
        /// A BSTR is converted to a managed string on every read. This interface does not describe
        /// its format, so any parsing belongs to the caller.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        string NetworkScanResponseDetails {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            get;
        }
    }
}
