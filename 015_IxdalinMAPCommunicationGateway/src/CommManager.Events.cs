using System;
using System.Collections.Generic;
using Ixdalin.MAP.Communication.Protocol;

namespace Ixdalin.MAP.Communication.Gateway
{
    public partial class CommManager
    {
        /// <summary>
        /// SSH tunnel to each panel (the default) or plain TCP: the host's appSetting
        /// "SecureConnection" (false = plain).
        /// </summary>
        private readonly bool m_IsSecure = !"false".Equals(
            System.Configuration.ConfigurationManager.AppSettings["SecureConnection"], StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Calls the listener method named eventName (an IEventListener member taking one object)
        /// of each session in the list that uses the connection, asynchronously; a listener that
        /// cannot be reached ends its session (AsyncCallbackHandler).
        /// </summary>
        private void RaiseEvent(string eventName, object args, Connection connection, List<Session> sessions)
        {
            Session[] targets;
            lock (sessions)
            {
                targets = sessions.ToArray();
            }
            foreach (Session session in targets)
            {
                if (session.Connection != connection || session.Listener == null)
                    continue;

                MessageReceivedEventHandler handler = (MessageReceivedEventHandler)Delegate.CreateDelegate(
                    typeof(MessageReceivedEventHandler), session.Listener,
                    typeof(Ixdalin.MAP.Communication.Common.IEventListener).GetMethod(eventName));
                AsyncCallBackData data = new AsyncCallBackData();
                data.RemoteAsyncDelegate = handler;
                data.SessionKey = session.SessionKey;
                data.EventName = eventName;
                handler.BeginInvoke(args, AsyncCallbackHandler, data);
            }
        }
    }
}
