/*
 * Declares the COM dispatch event interface with a single event, AvailabilityChanged. The source
 * raises it by DispID and passes the TranscoderSessions object. The sink helper implements this
 * interface, and the event provider subscribes that sink through a connection point.
 */
using System.Runtime.InteropServices;

namespace Ixdalin.VideoSDK.PelviNia {
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.GuidAttribute("7A70BC03-904B-406C-A078-D72852469A47")]
    public interface _ITranscoderSessionsEvents {
        /// <summary>
        /// The COM source raises the event by calling this DispID through IDispatch.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AvailabilityChanged([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] TranscoderSessions Sessions);
    }
}
