/*
 * Event arguments that carry one SessionNotification. Only this assembly can create them, and the
 * value cannot be changed afterwards.
 */
using System;
using Ixdalin.Vms.Shared.WebServices.Contracts.DataAccess;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf.DataAccess
{
    public class SessionNotificationEventArgs : EventArgs
    {
        internal SessionNotificationEventArgs(SessionNotification sessionNotification)
        {
            SessionNotification = sessionNotification;
        }

        public SessionNotification SessionNotification { get; }
    }
}
