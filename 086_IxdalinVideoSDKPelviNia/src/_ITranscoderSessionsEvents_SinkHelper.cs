/*
 * Managed sink handed to the COM connection point. Each instance holds one subscriber delegate
 * plus the cookie returned by Advise, and forwards every AvailabilityChanged call to that
 * delegate.
 */
namespace Ixdalin.VideoSDK.PelviNia {
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class _ITranscoderSessionsEvents_SinkHelper : global::Ixdalin.VideoSDK.PelviNia._ITranscoderSessionsEvents {
        public global::Ixdalin.VideoSDK.PelviNia._ITranscoderSessionsEvents_AvailabilityChangedEventHandler m_AvailabilityChangedDelegate;
        /// <summary>
        /// Stays 0 until the provider stores the Advise cookie; removal passes it to Unadvise.
        /// </summary>
        public int m_dwCookie;
        
        public void AvailabilityChanged(global::Ixdalin.VideoSDK.PelviNia.TranscoderSessions a) {
            // Skips calls that arrive before the provider assigns the delegate after Advise.
            if ((this.m_AvailabilityChangedDelegate != null)) {
                this.m_AvailabilityChangedDelegate(a);
            }
        }
        
        internal _ITranscoderSessionsEvents_SinkHelper() {
            m_dwCookie = 0;
            m_AvailabilityChangedDelegate = null;
        }
    }
}
