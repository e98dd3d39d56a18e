namespace Ixdalin.Vms.Frontend.OpClient.Wcf.DeviceStateClient
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Ixdalin.Utilities;

    /// <summary>
    /// Data object representing the removed devices.
    /// </summary>
    public class RemovedDevicesEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RemovedDevicesEventArgs"/> class.
        /// </summary>
        /// <param name="devicesToRemove">Removed Devices.</param>
        /// <param name="serverId">Server ID.</param>
        public RemovedDevicesEventArgs(IEnumerable<Guid> devicesToRemove, Guid serverId)
        {
            // This Select is lazy: the conversion runs again on each enumeration and reads
            // devicesToRemove as it is then, so a caller that later changes that collection
            // changes this sequence. A null argument only fails when the sequence is first
            // enumerated, not here.
            this.DevicesToRemove = devicesToRemove.Select(x => new InstanceId(x, serverId));
        }

        /// <summary>
        /// Gets the devices to remove as their instance IDs.
        /// </summary>
        public IEnumerable<InstanceId> DevicesToRemove { get; private set; }
    }

    /// <summary>
    /// Data object representing the change of a state value of a device.
    /// </summary>
    public class StateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceStateClient.StateChangedEventArgs" /> class.
        /// </summary>
        /// <param name="instanceId">The instance id of the device for which the new state value was provisioned.</param>
        /// <param name="stateType">Type of the device that has the state.</param>
        /// <param name="stateName">Name of the state provisioned.</param>
        /// <param name="stateValue">The state value.</param>
        /// <param name="stateNameLocalized">The localized state name.</param>
        /// <param name="stateValueLocalized">The localized state value.</param>
        public StateChangedEventArgs(InstanceId instanceId, Type stateType, string stateName, object stateValue, string stateNameLocalized, string stateValueLocalized)
        {
            // The localized texts stay settable after construction so handlers can fill or replace
            // them, while the identifying fields stay fixed.
            this.StateNameLocalized = stateNameLocalized;
            this.StateValueLocalized = stateValueLocalized;
            this.InstanceId = instanceId;
            this.StateType = stateType;
            this.StateName = stateName;
            this.StateValue = stateValue;
        }

        /// <summary>
        /// Gets or sets the localized state value.
        /// </summary>
        public string StateValueLocalized { get; set; }

        /// <summary>
        /// Gets or sets the localized state name.
        /// </summary>
        public string StateNameLocalized { get; set; }

        /// <summary>
        /// Gets the instance id of the device for which the new value was provisioned.
        /// </summary>
        public InstanceId InstanceId { get; private set; }

        /// <summary>
        /// Gets the type of the device the value belongs to.
        /// </summary>
        public Type StateType { get; private set; }

        /// <summary>
        /// Gets the name of the value provisioned.
        /// </summary>
        public string StateName { get; private set; }

        /// <summary>
        /// Gets the value provisioned.
        /// </summary>
        public object StateValue { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether state was changed locally.
        /// If it is set to false, it means that this state was changed on the host or another client side.
        /// </summary>
        public bool LocallySet { get; set; }
    }
}
