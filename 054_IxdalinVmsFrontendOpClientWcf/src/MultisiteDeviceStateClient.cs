/*
 * Combines several per-server device state clients into a single IDeviceStateServiceClient. Each
 * added client, and a separately held main server client, has its StateChange and DevicesRemoved
 * events re-raised from this object, so subscribers see this aggregate as the sender. Subscription
 * calls are routed through the base class's Clients lookup, keyed by the server id in each
 * InstanceId. Connect and disconnect reach only the clients in allClients, while
 * TriggerServerStateChangeEvent reaches the main client as well.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;

using Ixdalin.Infrastructure.ArgumentGuard;
using Ixdalin.Utilities;
using Ixdalin.Vms.Frontend.OpClient.Communication;
using Ixdalin.Vms.Frontend.OpClient.Wcf.DeviceStateClient;
using Ixdalin.Vms.Shared.Communication.UserPreferencesClient;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf;

public class MultisiteDeviceStateClient : MultisiteClientBase<IDeviceStateServiceClient, IDeviceStateServiceClient>,
                                          IDeviceStateServiceClient
{
    /// <summary>
    /// Every client added through AddSingleSiteClient, including those with an empty ServerId that
    /// the base class never receives. The key is the proxy info, so adding the same proxy twice is
    /// rejected.
    /// </summary>
    private readonly ConcurrentDictionary<ICentralServerProxyInfo, IDeviceStateServiceClient> allClients =
        new ConcurrentDictionary<ICentralServerProxyInfo, IDeviceStateServiceClient>();

    /// <summary>
    /// Held apart from allClients, so connect and disconnect calls never reach it; null when no
    /// main client is set or after RemoveMainServerClient.
    /// </summary>
    private IDeviceStateServiceClient enablerServerStateServiceClient;

    #region Public functions

    public override void SetMainServerSingleSiteClient(ICentralServerProxyInfo serverProxyInfo,
                                                       ISingleSiteClient singleSiteClient)
    {
        // The guard runs before the cast, so a null or wrongly typed argument fails here instead
        // of throwing InvalidCastException.
        ArgumentGuard.VerifyNullAndType<IDeviceStateServiceClient>(singleSiteClient, nameof(singleSiteClient));

        var singleSiteClientTyped = (IDeviceStateServiceClient)singleSiteClient;

        enablerServerStateServiceClient = singleSiteClientTyped;
        singleSiteClientTyped.StateChange += ClientStateServiceStateChange;
        singleSiteClientTyped.DevicesRemoved += ClientStateServiceDevicesRemoved;
    }

    public override void RemoveMainServerClient()
    {
        // The null check lets this be called repeatedly, or before any main client was set,
        // without error.
        if (enablerServerStateServiceClient != null)
        {
            enablerServerStateServiceClient.StateChange -= ClientStateServiceStateChange;
            enablerServerStateServiceClient.DevicesRemoved -= ClientStateServiceDevicesRemoved;
            enablerServerStateServiceClient = null;
        }
    }

    public override void AddSingleSiteClient(ICentralServerProxyInfo serverProxyInfo,
                                             ISingleSiteClient singleSiteClient)
    {
        ArgumentGuard.VerifyNullObject(serverProxyInfo, nameof(serverProxyInfo));
        ArgumentGuard.VerifyNullAndType<IDeviceStateServiceClient>(singleSiteClient, nameof(singleSiteClient));

        var singleSiteClientTyped = (IDeviceStateServiceClient)singleSiteClient;

        // On a duplicate key this throws before any handler is attached, so a rejected client
        // never raises events through this object.
        if (!allClients.TryAdd(serverProxyInfo, singleSiteClientTyped))
        {
            throw new ArgumentException("Server already added", nameof(serverProxyInfo));
        }

        singleSiteClientTyped.StateChange += ClientStateServiceStateChange;
        singleSiteClientTyped.DevicesRemoved += ClientStateServiceDevicesRemoved;

        // A client with an empty ServerId is kept only for events and connection control; the base
        // class does not receive it, so subscription calls never route to it.
        if (serverProxyInfo.ServerId != Guid.Empty)
        {
            base.AddSingleSiteClient(serverProxyInfo, singleSiteClient);
        }
    }

    public override bool RemoveServiceProxy(ICentralServerProxyInfo serverProxyInfo)
    {
        ArgumentGuard.VerifyNullObject(serverProxyInfo, nameof(serverProxyInfo));

        // Handlers are detached only if the proxy was found here, but the base removal below still
        // runs either way, and its result is returned.
        if (allClients.TryRemove(serverProxyInfo, out var singleSiteClient))
        {
            singleSiteClient.StateChange -= ClientStateServiceStateChange;
            singleSiteClient.DevicesRemoved -= ClientStateServiceDevicesRemoved;
        }

        return base.RemoveServiceProxy(serverProxyInfo);
    }

    private void ClientStateServiceDevicesRemoved(object sender, RemovedDevicesEventArgs e)
    {
        RaiseDevicesRemoved(e);
    }

    private void ClientStateServiceStateChange(object sender, StateChangedEventArgs e)
    {
        RaiseStateChange(e);
    }

    public void AddDeviceSubscription(InstanceId deviceId)
    {
        ArgumentGuard.VerifyNullObject(deviceId, nameof(deviceId));

        // A device whose server has no registered client is ignored silently.
        if (Clients.TryGetValue(deviceId.ServerId, out var client))
        {
            client.AddDeviceSubscription(deviceId);
        }
    }

    public void RemoveDeviceSubscription(InstanceId deviceToRemove)
    {
        ArgumentGuard.VerifyNullObject(deviceToRemove, nameof(deviceToRemove));

        if (Clients.TryGetValue(deviceToRemove.ServerId, out var client))
        {
            client.RemoveDeviceSubscription(deviceToRemove);
        }
    }

    public void Resubscribe(InstanceId[] instanceIds)
    {
        ArgumentGuard.VerifyNullObject(instanceIds, nameof(instanceIds));

        // Example: ids on servers A, A, B give the distinct servers A and B; A's client gets its
        // two ids in one call, B's client gets one. Ids for a server with no client are dropped.
        foreach (var serverId in instanceIds.Select(instanceId => instanceId.ServerId).Distinct())
        {
            if (Clients.TryGetValue(serverId, out var client))
            {
                client.Resubscribe(instanceIds.Where(instanceId => instanceId.ServerId.Equals(serverId)).ToArray());
            }
        }
    }

    public void TriggerServerStateChangeEvent()
    {
        // The main client is triggered first, then each client in allClients.
        enablerServerStateServiceClient?.TriggerServerStateChangeEvent();

        foreach (var deviceStateServiceClient in allClients.Values)
        {
            deviceStateServiceClient.TriggerServerStateChangeEvent();
        }
    }

    public event EventHandler<StateChangedEventArgs> StateChange;

    public event EventHandler<RemovedDevicesEventArgs> DevicesRemoved;

    public void ConnectAsynchronously()
    {
        foreach (var client in allClients.Values)
        {
            client.ConnectAsynchronously();
        }
    }

    public void DisconnectAsynchronously()
    {
        foreach (var client in allClients.Values)
        {
            client.DisconnectAsynchronously();
        }
    }

    private void RaiseDevicesRemoved(RemovedDevicesEventArgs e)
    {
        // Passes this object, not the originating client, as the sender.
        DevicesRemoved?.Invoke(this, e);
    }

    private void RaiseStateChange(StateChangedEventArgs e)
    {
        StateChange?.Invoke(this, e);
    }

    #endregion
}
