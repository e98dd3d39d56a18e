/*
 * Opens device connections from a URL and a ProgID. Connect returns a DeviceProxy when the call
 * returns, while ConnectAsync returns nothing from the call itself. CancelConnect takes only the
 * URL, so it identifies an attempt by that string alone. DefaultTimeout is the only read-write
 * member, and its getter and setter share DispId 4 as a COM property get and put pair.
 */
namespace Ixdalin.VideoSDK.GCALib
{
    using Ixdalin.VideoSDK.Device;
    
    
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.GuidAttribute("72452DB5-5FDE-4A04-ACD7-D420E4433810")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IDeviceConnector
    {
        /// <summary>
        /// Both strings marshal as BSTRs, and the DeviceProxy comes back as an interface pointer
        /// wrapped by the runtime.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        DeviceProxy Connect(
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string URL, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string ProgID);
        
        /// <summary>
        /// ConnectAsync takes the same parameters as Connect but has a void result, so the outcome
        /// is not delivered through this call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        void ConnectAsync(
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string URL, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string ProgID);
        
        /// <summary>
        /// Only the URL is passed here, so an attempt is named by URL alone.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        void CancelConnect(
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string URL);

        /// <summary>
        /// Time in milliseconds a connection attempt may take before it ends with creTimedOut.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        int DefaultTimeout {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(4)]
            get;
            // Setting the value writes it through to the native object; nothing on the managed
            // side rejects zero or negative numbers.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(4)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
    }
}
