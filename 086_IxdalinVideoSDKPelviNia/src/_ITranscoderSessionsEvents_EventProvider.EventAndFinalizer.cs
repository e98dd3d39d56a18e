namespace Ixdalin.VideoSDK.PelviNia {
    using System.Runtime.InteropServices;

    internal sealed partial class _ITranscoderSessionsEvents_EventProvider {
        /// <summary>
        /// The event of _ITranscoderSessionsEvents_Event, handed to the add_/remove_ pair.
        /// </summary>
        event _ITranscoderSessionsEvents_AvailabilityChangedEventHandler _ITranscoderSessionsEvents_Event.AvailabilityChanged {
            add { this.add_AvailabilityChanged(value); }
            remove { this.remove_AvailabilityChanged(value); }
        }

        /// <summary>
        /// Detaches every sink still advised and releases the connection point; Dispose runs it too.
        /// </summary>
        ~_ITranscoderSessionsEvents_EventProvider() {
            lock (this) {
                if (m_ConnectionPoint == null) {
                    return;
                }

                foreach (_ITranscoderSessionsEvents_SinkHelper h in m_aEventSinkHelpers) {
                    m_ConnectionPoint.Unadvise(h.m_dwCookie);
                }

                m_aEventSinkHelpers.Clear();
                if (Marshal.IsComObject(m_ConnectionPoint)) {
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                }

                m_ConnectionPoint = null;
            }
        }
    }
}
