/*
 * Delegate that managed subscribers supply to receive AvailabilityChanged along with the sessions
 * object.
 */
using System.Runtime.InteropServices;

namespace Ixdalin.VideoSDK.PelviNia {
    [ComVisible(false)]
    public delegate void _ITranscoderSessionsEvents_AvailabilityChangedEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] TranscoderSessions Sessions);
}
