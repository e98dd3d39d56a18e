using System;
using Ixdalin.Utilities;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf
{
    /// <summary>
    /// Interface for the device state WCF client.
    /// </summary>
    public interface IDeviceStateServiceClient
    {
        /// <summary>
        /// Occurs when a state changes.
        /// </summary>
        event EventHandler<DeviceStateClient.StateChangedEventArgs> StateChange;

        /// <summary>
        /// Occurs after a subscribed device was removed.
        /// </summary>
        event EventHandler<DeviceStateClient.RemovedDevicesEventArgs> DevicesRemoved;

        /// <summary>
        /// Adds a device to an already established subscription. Has no effect if the device isn't part of the subscription or upon failure.
        /// </summary>
        /// <param name="deviceId">
        /// The Id of the device that should be added to the subscription.
        /// </param>
        void AddDeviceSubscription(InstanceId deviceId);

        /// <summary>
        /// Removes a device from the subscription.
        /// </summary>
        /// <param name="deviceToRemove">
        /// The device that should be removed from the subscription.
        /// </param>
        void RemoveDeviceSubscription(InstanceId deviceToRemove);

        /// <summary>
        /// Resubscribes to the given instance ids.
        /// </summary>
        void Resubscribe(InstanceId[] instanceIds);

        /// <summary>
        /// Trigger server state changed event
        /// </summary>
        void TriggerServerStateChangeEvent();

        /// <summary>
        /// Needed from DM
        /// </summary>
        void ConnectAsynchronously();

        /// <summary>
        /// Needed from DM
        /// </summary>
        void DisconnectAsynchronously();
    }
}
