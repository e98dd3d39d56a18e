using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Ixdalin.MAP.Communication.Common;

namespace Ixdalin.MAP.Communication.Gateway.Tests
{
    /// <summary>
    /// A client's IEventListener: records each callback (name and argument) for the tests to wait on.
    /// </summary>
    public class RecordingListener : MarshalByRefObject, IEventListener
    {
        private readonly BlockingCollection<KeyValuePair<string, object>> m_Events = new BlockingCollection<KeyValuePair<string, object>>();

        /// <summary>
        /// The argument of the next callback of that name (others are skipped), or null after 10 s.
        /// </summary>
        public object Next(string name)
        {
            KeyValuePair<string, object> e;
            while (m_Events.TryTake(out e, 10000))
                if (e.Key == name)
                    return e.Value ?? name;
            return null;
        }

        public T Next<T>(Func<T, bool> match) where T : class
        {
            KeyValuePair<string, object> e;
            while (m_Events.TryTake(out e, 10000))
            {
                T value = e.Value as T;
                if (value != null && match(value))
                    return value;
            }
            return null;
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        private void Add(object e, [CallerMemberName] string name = null)
        {
            m_Events.Add(new KeyValuePair<string, object>(name, e));
        }

        public void OnDisconnected(object e) { Add(e); }
        public void OnBadDataReceived(object e) { Add(e); }
        public void OnAuthenticationFailed(object e) { Add(e); }
        public void OnAuthenticationSuccessful() { Add(null); }
        public void OnHeartbeatSent(object e) { Add(e); }
        public void OnHeartbeatAckReceived(object e) { Add(e); }
        public void OnHeartbeatTimeout(object e) { Add(e); }
        public void OnInactivityTimeout(object e) { Add(e); }
        public void OnConnectionLost(object e) { Add(e); }
        public void OnEventMessageNoSiidReceived(object e) { Add(e); }
        public void OnEventMessageOneSiidReceived(object e) { Add(e); }
        public void OnEventMessageTwoSiidReceived(object e) { Add(e); }
        public void OnPointStatusReceived(object e) { Add(e); }
        public void OnPanelStatusReceived(object e) { Add(e); }
        public void OnBusyStatusReceived(object e) { Add(e); }
        public void OnSetHeartbeatPeriodResponseReceived(object e) { Add(e); }
        public void OnOutputStatusReceived(object e) { Add(e); }
        public void OnAreaStatusReceived(object e) { Add(e); }
        public void OnDeviceStatusReceived(object e) { Add(e); }
        public void OnDeactivateStatusReceived(object e) { Add(e); }
        public void OnArmingDeviceStatusReceived(object e) { Add(e); }
        public void OnAreaEventReceived(object e) { Add(e); }
        public void OnArmingStateChangeReceived(object e) { Add(e); }
        public void OnBlockStatusReceived(object e) { Add(e); }
        public void OnBypassStatusReceived(object e) { Add(e); }
        public void OnCommEventReceived(object e) { Add(e); }
        public void OnInternalProgramReceived(object e) { Add(e); }
        public void OnSerialNumberReceived(object e) { Add(e); }
        public void OnSystemTimeReceived(object e) { Add(e); }
        public void OnUserEventReceived(object e) { Add(e); }
        public void OnConfigurationDownloadSuccess(object e) { Add(e); }
        public void OnConfigurationDownloadError(object e) { Add(e); }
        public void OnConfigurationDownloadTimeout(object e) { Add(e); }
        public void OnTestAlarmRequestStatusReceived(object e) { Add(e); }
        public void OnSimPinStatusReceived(object e) { Add(e); }
    }
}
