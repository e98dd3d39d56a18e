/*
 * A separate interface, not derived from IDataStream, that reports a stream's connection state as
 * a ConnectResultEnum; a cast to it queries the native object for its own GUID.
 */
namespace Ixdalin.VideoSDK.GCALib
{
    using Ixdalin.VideoSDK.Device;
    
    
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.GuidAttribute("82AF60A1-D57A-4A0B-AE0B-CF67084B6B02")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IDataStream2
    {
        
        /// <summary>
        /// The property is read-only, and each read calls the native getter; no value is cached on
        /// the managed side.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        ConnectResultEnum ConnectionState {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            get;
        }
    }
}
