/*
 * Connects .NET event subscription to a COM connection point for AvailabilityChanged. The
 * constructor keeps only a weak reference to the container. The first add looks up the connection
 * point, and every added handler gets its own sink helper, registered with Advise and kept in a
 * list with its cookie. Removal finds the first sink holding an equal delegate and unadvises it.
 * If that was the last sink, it also releases the connection point and clears the list, so a later
 * add starts over. Both accessors lock on the instance, so the list and connection point change
 * only under that lock.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Collections;

namespace Ixdalin.VideoSDK.PelviNia {
    internal sealed partial class _ITranscoderSessionsEvents_EventProvider : _ITranscoderSessionsEvents_Event, IDisposable {
        /// <summary>
        /// Weak, so the provider does not keep the COM container alive; Init reads its Target.
        /// </summary>
        private WeakReference m_wkConnectionPointContainer;
        private ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;

        private void Init() {
            IConnectionPoint pCP = null;
            // ID of the outgoing event interface that the container is asked for.
            Guid g = new Guid(new byte[16] { 0x03, 0xbc, 0x70, 0x7a, 0x4b, 0x90, 0x6c, 0x40, 0xa0, 0x78, 0xd7, 0x28, 0x52, 0x46, 0x9a, 0x47 });
            ((IConnectionPointContainer)m_wkConnectionPointContainer.Target).FindConnectionPoint(ref g, out pCP);
            m_ConnectionPoint = ((IConnectionPoint)(pCP));
            m_aEventSinkHelpers = new ArrayList();
        }

        public void add_AvailabilityChanged(_ITranscoderSessionsEvents_AvailabilityChangedEventHandler handler) {
            bool __gcHandleCountWasIncremented = false;
            try {
                // The lockTaken flag lets the finally block exit the monitor only if it was
                // actually entered.
                global::System.Threading.Monitor.Enter(this, ref __gcHandleCountWasIncremented);
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                _ITranscoderSessionsEvents_SinkHelper h = new _ITranscoderSessionsEvents_SinkHelper();
                int dw = 0;
                // Advise registers the sink before its delegate is set; an event arriving in
                // between meets a null delegate and the sink drops it.
                m_ConnectionPoint.Advise(h, out dw);
                h.m_dwCookie = dw;
                h.m_AvailabilityChangedDelegate = handler;
                m_aEventSinkHelpers.Add(h);
            }
            finally {
                if (__gcHandleCountWasIncremented) {
                    global::System.Threading.Monitor.Exit(this);
                }
            }
        }

        public void remove_AvailabilityChanged(_ITranscoderSessionsEvents_AvailabilityChangedEventHandler handler) {
            bool __gcHandleCountWasIncremented = false;
            try {
                global::System.Threading.Monitor.Enter(this, ref __gcHandleCountWasIncremented);
                if ((m_aEventSinkHelpers != null)) {
                    int c = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < c)) {
                        do {
                            _ITranscoderSessionsEvents_SinkHelper h = ((_ITranscoderSessionsEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            // Only the first matching sink is removed, so a handler added twice
                            // needs two removals.
                            if (((h.m_AvailabilityChangedDelegate != null) 
                                        && ((h.m_AvailabilityChangedDelegate.Equals(((object)(handler))) == true) & (true & true)))) {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(h.m_dwCookie);
                                // c is the count taken before RemoveAt, so c == 1 means the list
                                // is now empty and the connection point can be released.
                                if ((c > 1)) {
                                    break;
                                }
                                global::System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        } while ((i < c));
                    }
                }
            }
            finally {
                if (__gcHandleCountWasIncremented) {
                    global::System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        public _ITranscoderSessionsEvents_EventProvider(object container) {
            m_wkConnectionPointContainer = new WeakReference(((IConnectionPointContainer)(container)), false);
        }
        
        public void Dispose() {
            // C# cannot call Finalize directly, so it is invoked through reflection;
            // SuppressFinalize then stops the runtime from finalizing the object again.
            typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
            System.GC.SuppressFinalize(this);
        }
    }
}
