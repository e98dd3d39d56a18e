/*
 * Base for per-subscription bookkeeping. It keeps the proxy, the device ids the subscription
 * covers and a dropped flag, and exposes type lookups through the proxy's descriptors.
 * OnClosedAsync records that the subscription ended and, on failure, asks the proxy to disconnect.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Ixdalin.Platform.Access.Client.Models;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.Proxy;

using log4net;

namespace Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.Services
{
    internal class SubscriptionEntry
    {
        protected readonly IAcsProxyInternal acsProxy;
        /// <summary>
        /// Static and keyed to SubscriptionEntry, so derived entries share this one logger.
        /// </summary>
        protected static readonly ILog Logger = LogManager.GetLogger(typeof(SubscriptionEntry));

        public SubscriptionEntry(IAcsProxyInternal acsProxy)
        {
            this.acsProxy = acsProxy;
            EntityIds = new List<string>();
        }

        public List<string> EntityIds { get; }

        public bool SubscriptionDropped { get; private set; }

        public async Task OnClosedAsync(Exception ex)
        {
            if (ex != null)
            {
                Logger.ErrorFormat(
                    "Acs proxy '{0}' | Event subscription for {1} devices has been closed through an exception: {2}",
                    Utility.GetHost(acsProxy.NetworkAddress), EntityIds.Count, ex);
            }
            else
            {
                Logger.WarnFormat(
                    "Acs proxy '{0}' | Event subscription for {1} devices has been closed",
                    Utility.GetHost(acsProxy.NetworkAddress), EntityIds.Count);
            }

            // Set on every close, with or without an exception, before any disconnect request.
            SubscriptionDropped = true;
            // Disconnect only for a failure while connected. A close with ex null just logs a
            // warning and marks the entry dropped, and an error arriving after the proxy is
            // already disconnected requests nothing.
            if (acsProxy.IsConnected && ex != null)
            {
                await acsProxy.RequestDisconnectOnFailureAsync();
            }
        }

        protected DeviceType GetDeviceType(string deviceTypeId)
        {
            return acsProxy.AcsDescriptors.GetDeviceType(deviceTypeId);
        }

        protected EventType GetEventType(string eventTypeId)
        {
            return acsProxy.AcsDescriptors.GetEventType(eventTypeId);
        }

        protected StateType GetStateType(string stateTypeId)
        {
            return acsProxy.AcsDescriptors.GetStateType(stateTypeId);
        }
    }
}
