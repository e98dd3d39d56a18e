/*
 * Declares a single native call, Stop, on a data stream object.
 */
namespace Ixdalin.VideoSDK.GCALib
{
    
    
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.GuidAttribute("53AEB469-A05F-4C24-A3CA-83FFDFBEF547")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IDataStream
    {
        
        /// <summary>
        /// DispId 14 is the only one used here. pFilter is marshaled as a bare IUnknown, so any COM
        /// object reference is accepted at compile time.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(14)]
        void Stop(
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pFilter);
    }
}
