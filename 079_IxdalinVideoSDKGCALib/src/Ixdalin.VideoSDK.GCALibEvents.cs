// Event providers and sink helpers of the source interfaces declared in Ixdalin.VideoSDK.GCALibTypes.cs,
// in the form the type-library importer gives them (see also 057, 086 and 092).

namespace Ixdalin.VideoSDK.GCALib
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using Ixdalin.VideoSDK.Device;

    /// <summary>
    /// Connects the handlers of _IDeviceFinderEvents_Event to the component: one sink and one Advise cookie
    /// per handler, the connection point is released with the last handler.
    /// </summary>
    internal sealed class _IDeviceFinderEvents_EventProvider : _IDeviceFinderEvents_Event, IDisposable
    {
        private readonly WeakReference m_wkConnectionPointContainer;
        private ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;

        public _IDeviceFinderEvents_EventProvider(object container)
        {
            m_wkConnectionPointContainer = new WeakReference((IConnectionPointContainer)container, false);
        }

        private void Init()
        {
            Guid iid = typeof(_IDeviceFinderEvents).GUID;
            ((IConnectionPointContainer)m_wkConnectionPointContainer.Target).FindConnectionPoint(ref iid, out IConnectionPoint connectionPoint);
            m_ConnectionPoint = connectionPoint;
            m_aEventSinkHelpers = new ArrayList();
        }

        public event _IDeviceFinderEvents_DeviceDetectedEventHandler DeviceDetected
        {
            add
            {
                lock (this)
                {
                    if (m_ConnectionPoint == null)
                    {
                        Init();
                    }

                    var sinkHelper = new _IDeviceFinderEvents_SinkHelper();
                    m_ConnectionPoint.Advise(sinkHelper, out int cookie);
                    sinkHelper.m_dwCookie = cookie;
                    sinkHelper.m_DeviceDetectedDelegate = value;
                    m_aEventSinkHelpers.Add(sinkHelper);
                }
            }

            remove
            {
                lock (this)
                {
                    if (m_aEventSinkHelpers == null)
                    {
                        return;
                    }

                    for (int i = 0; i < m_aEventSinkHelpers.Count; i++)
                    {
                        var sinkHelper = (_IDeviceFinderEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (sinkHelper.m_DeviceDetectedDelegate != null && sinkHelper.m_DeviceDetectedDelegate.Equals(value))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (m_aEventSinkHelpers.Count == 0)
                            {
                                if (Marshal.IsComObject(m_ConnectionPoint))
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                }

                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

                            break;
                        }
                    }
                }
            }
        }

        public void Dispose()
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    return;
                }

                foreach (_IDeviceFinderEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
                {
                    m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                }

                if (Marshal.IsComObject(m_ConnectionPoint))
                {
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                }

                m_ConnectionPoint = null;
                m_aEventSinkHelpers = null;
            }
        }
    }

    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _IDeviceFinderEvents_SinkHelper : _IDeviceFinderEvents
    {
        public _IDeviceFinderEvents_DeviceDetectedEventHandler m_DeviceDetectedDelegate;

        public int m_dwCookie;

        internal _IDeviceFinderEvents_SinkHelper()
        {
        }

        public void DeviceDetected(DeviceInfo pDeviceInfo)
        {
            m_DeviceDetectedDelegate?.Invoke(pDeviceInfo);
        }
    }


    /// <summary>
    /// Connects the handlers of _IDeviceConnectorEvents_Event to the component: one sink and one Advise cookie
    /// per handler, the connection point is released with the last handler.
    /// </summary>
    internal sealed class _IDeviceConnectorEvents_EventProvider : _IDeviceConnectorEvents_Event, IDisposable
    {
        private readonly WeakReference m_wkConnectionPointContainer;
        private ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;

        public _IDeviceConnectorEvents_EventProvider(object container)
        {
            m_wkConnectionPointContainer = new WeakReference((IConnectionPointContainer)container, false);
        }

        private void Init()
        {
            Guid iid = typeof(_IDeviceConnectorEvents).GUID;
            ((IConnectionPointContainer)m_wkConnectionPointContainer.Target).FindConnectionPoint(ref iid, out IConnectionPoint connectionPoint);
            m_ConnectionPoint = connectionPoint;
            m_aEventSinkHelpers = new ArrayList();
        }

        public event _IDeviceConnectorEvents_ConnectResultEventHandler ConnectResult
        {
            add
            {
                lock (this)
                {
                    if (m_ConnectionPoint == null)
                    {
                        Init();
                    }

                    var sinkHelper = new _IDeviceConnectorEvents_SinkHelper();
                    m_ConnectionPoint.Advise(sinkHelper, out int cookie);
                    sinkHelper.m_dwCookie = cookie;
                    sinkHelper.m_ConnectResultDelegate = value;
                    m_aEventSinkHelpers.Add(sinkHelper);
                }
            }

            remove
            {
                lock (this)
                {
                    if (m_aEventSinkHelpers == null)
                    {
                        return;
                    }

                    for (int i = 0; i < m_aEventSinkHelpers.Count; i++)
                    {
                        var sinkHelper = (_IDeviceConnectorEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (sinkHelper.m_ConnectResultDelegate != null && sinkHelper.m_ConnectResultDelegate.Equals(value))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (m_aEventSinkHelpers.Count == 0)
                            {
                                if (Marshal.IsComObject(m_ConnectionPoint))
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                }

                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

                            break;
                        }
                    }
                }
            }
        }

        public void Dispose()
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    return;
                }

                foreach (_IDeviceConnectorEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
                {
                    m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                }

                if (Marshal.IsComObject(m_ConnectionPoint))
                {
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                }

                m_ConnectionPoint = null;
                m_aEventSinkHelpers = null;
            }
        }
    }

    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _IDeviceConnectorEvents_SinkHelper : _IDeviceConnectorEvents
    {
        public _IDeviceConnectorEvents_ConnectResultEventHandler m_ConnectResultDelegate;

        public int m_dwCookie;

        internal _IDeviceConnectorEvents_SinkHelper()
        {
        }

        public void ConnectResult(ConnectResultEnum ConnectResult, string URL, DeviceProxy pDeviceProxy)
        {
            m_ConnectResultDelegate?.Invoke(ConnectResult, URL, pDeviceProxy);
        }
    }

    /// <summary>
    /// Connects the handlers of _IDeviceProxyEvents_Event to the component: one sink and one Advise cookie
    /// per handler, the connection point is released with the last handler.
    /// </summary>
    internal sealed class _IDeviceProxyEvents_EventProvider : _IDeviceProxyEvents_Event, IDisposable
    {
        private readonly WeakReference m_wkConnectionPointContainer;
        private ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;

        public _IDeviceProxyEvents_EventProvider(object container)
        {
            m_wkConnectionPointContainer = new WeakReference((IConnectionPointContainer)container, false);
        }

        private void Init()
        {
            Guid iid = typeof(_IDeviceProxyEvents).GUID;
            ((IConnectionPointContainer)m_wkConnectionPointContainer.Target).FindConnectionPoint(ref iid, out IConnectionPoint connectionPoint);
            m_ConnectionPoint = connectionPoint;
            m_aEventSinkHelpers = new ArrayList();
        }

        public event _IDeviceProxyEvents_ConnectionStateChangedEventHandler ConnectionStateChanged
        {
            add
            {
                lock (this)
                {
                    if (m_ConnectionPoint == null)
                    {
                        Init();
                    }

                    var sinkHelper = new _IDeviceProxyEvents_SinkHelper();
                    m_ConnectionPoint.Advise(sinkHelper, out int cookie);
                    sinkHelper.m_dwCookie = cookie;
                    sinkHelper.m_ConnectionStateChangedDelegate = value;
                    m_aEventSinkHelpers.Add(sinkHelper);
                }
            }

            remove
            {
                lock (this)
                {
                    if (m_aEventSinkHelpers == null)
                    {
                        return;
                    }

                    for (int i = 0; i < m_aEventSinkHelpers.Count; i++)
                    {
                        var sinkHelper = (_IDeviceProxyEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (sinkHelper.m_ConnectionStateChangedDelegate != null && sinkHelper.m_ConnectionStateChangedDelegate.Equals(value))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (m_aEventSinkHelpers.Count == 0)
                            {
                                if (Marshal.IsComObject(m_ConnectionPoint))
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                }

                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

                            break;
                        }
                    }
                }
            }
        }

        public void Dispose()
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    return;
                }

                foreach (_IDeviceProxyEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
                {
                    m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                }

                if (Marshal.IsComObject(m_ConnectionPoint))
                {
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                }

                m_ConnectionPoint = null;
                m_aEventSinkHelpers = null;
            }
        }
    }

    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _IDeviceProxyEvents_SinkHelper : _IDeviceProxyEvents
    {
        public _IDeviceProxyEvents_ConnectionStateChangedEventHandler m_ConnectionStateChangedDelegate;

        public int m_dwCookie;

        internal _IDeviceProxyEvents_SinkHelper()
        {
        }

        public void ConnectionStateChanged(object pEventSource, ConnectResultEnum State)
        {
            m_ConnectionStateChangedDelegate?.Invoke(pEventSource, State);
        }
    }

}
