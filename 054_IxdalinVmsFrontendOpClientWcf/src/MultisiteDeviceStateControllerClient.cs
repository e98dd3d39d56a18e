using System;
using System.Collections.Generic;
using Ixdalin.Utilities;
using Ixdalin.Vms.Frontend.OpClient.Communication;
using Ixdalin.Vms.Frontend.OpClient.ServerManagementInterfaces;
using Ixdalin.Vms.Shared.WebServices.Contracts.EventsAndStates;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf
{
    /// <summary>
    /// Provides methods for controlling of devices on multi-site environment.
    /// </summary>
    public class MultisiteDeviceStateControllerClient : MultisiteClientBase<IDeviceStateControllerClient, IDeviceStateControllerClient>, IDeviceStateControllerClient
    {
        #region IDeviceStateControllerClient

        /// <summary>
        /// Gets the current state of the specified state event type from the device.
        /// </summary>
        /// <typeparam name="TStateValue">The enum type into which to convert the state value.</typeparam>
        /// <param name="deviceId">The device id.</param>
        /// <param name="eventType">The state related to this event type is read from device.</param>
        /// <param name="convertToStateValue">
        /// Called to convert the received device state object to <typeparamref name="TStateValue" />.
        /// </param>
        /// <param name="isConvertibleToStateValue">
        /// Called to verify whether the received device state object can be converted to <typeparamref name="TStateValue" />.
        /// </param>
        public TStateValue GetCurrentState<TStateValue>(InstanceId deviceId, StateEventType eventType, Func<TypedState, TStateValue> convertToStateValue, Func<TypedState, bool> isConvertibleToStateValue) where TStateValue : struct
        {
            // When no client is registered for the device's server, the caller gets
            // default(TStateValue), the enum's zero value, with no error, so "unknown site" cannot
            // be told apart from a real zero state.
            var currentState = default(TStateValue);

            // Routing is by the server id embedded in the device id, so a device is only reachable
            // if a client for its owning site was added to Clients.
            var multisiteDeviceClient = GetClient(deviceId);
            if (multisiteDeviceClient != null)
            {
                currentState = multisiteDeviceClient.GetCurrentState(deviceId, eventType, convertToStateValue, isConvertibleToStateValue);
            }

            return currentState;
        }

        /// <summary>
        /// Gets the recently known states of the device.
        /// </summary>
        /// <typeparam name="TStateValue">The enum type into which to convert the state value.</typeparam>
        /// <param name="deviceId">The device id.</param>
        /// <param name="convertToStateValue">
        /// Called to convert the received device state object to <typeparamref name="TStateValue" />.
        /// </param>
        /// <param name="isConvertibleToStateValue">
        /// Called to verify whether the received device state object can be converted to <typeparamref name="TStateValue" />.
        /// </param>
        public IDictionary<StateEventType, TStateValue> GetCurrentStates<TStateValue>(InstanceId deviceId, Func<TypedState, TStateValue> convertToStateValue, Func<TypedState, bool> isConvertibleToStateValue) where TStateValue : struct
        {
            // Starts as an empty dictionary rather than null, so callers can enumerate the result
            // even when the device's site has no client.
            IDictionary<StateEventType, TStateValue> currentStates = new Dictionary<StateEventType, TStateValue>();
            var multisiteDeviceClient = GetClient(deviceId);
            if (multisiteDeviceClient != null)
            {
                // The site client's dictionary replaces the empty one, so any null it returns is
                // passed through unchanged.
                currentStates = multisiteDeviceClient.GetCurrentStates(deviceId, convertToStateValue, isConvertibleToStateValue);
            }

            return currentStates;
        }

        /// <summary>
        /// Gets the current state of the specified state event type from the device.
        /// </summary>
        /// <typeparam name="TStateValue">The enum type into which to convert the state value.</typeparam>
        /// <param name="deviceId">The device id.</param>
        /// <param name="eventType">The state related to this event type is read from device.</param>
        /// <param name="convertToStateValue">
        /// Called to convert the received device state object to <typeparamref name="TStateValue" />.
        /// </param>
        /// <param name="isConvertableToStateValue">
        /// Called to verify whether the received device state object can be converted to <typeparamref name="TStateValue" />.
        /// </param>
        public async System.Threading.Tasks.Task<TStateValue> GetCurrentStateAsync<TStateValue>(InstanceId deviceId, StateEventType eventType, Func<TypedState, TStateValue> convertToStateValue, Func<TypedState, bool> isConvertableToStateValue) where TStateValue : struct
        {
            var currentState = default(TStateValue);

            // A null device id throws ArgumentNullException synchronously here, inside the async
            // method, so it surfaces through the returned task.
            var multisiteDeviceClient = GetClient(deviceId);
            if (multisiteDeviceClient != null)
            {
                currentState = await multisiteDeviceClient.GetCurrentStateAsync(deviceId, eventType, convertToStateValue, isConvertableToStateValue);
            }

            return currentState;
        }

        /// <summary>
        /// Sets the new state to the device.
        /// </summary>
        /// <typeparam name="TStateValue">
        /// The enum type from which to convert the state value into a <see cref="TypedState" />.
        /// </typeparam>
        /// <param name="deviceId">The device id.</param>
        /// <param name="newStateValue">The new state to set.</param>
        /// <param name="convertFromStateValue">
        /// Called to convert the state to a <see cref="TypedState" /> object.
        /// </param>
        /// <returns>
        /// True if the state was sent to the device, otherwise false.
        /// </returns>
        public bool SetDeviceState<TStateValue>(InstanceId deviceId, TStateValue newStateValue, Func<TStateValue, TypedState> convertFromStateValue) where TStateValue : struct
        {
            // False covers both an unknown site and a refusal by the site client; callers cannot
            // distinguish the two.
            var result = false;

            var multisiteDeviceClient = GetClient(deviceId);
            if (multisiteDeviceClient != null)
            {
                result = multisiteDeviceClient.SetDeviceState(deviceId, newStateValue, convertFromStateValue);
            }

            return result;
        }

        /// <summary>
        /// Sets the new state to the device.
        /// </summary>
        /// <typeparam name="TStateValue">
        /// The enum type from which to convert the state value into a <see cref="TypedState" />.
        /// </typeparam>
        /// <param name="deviceId">The device id.</param>
        /// <param name="newStateValue">The new state to set.</param>
        /// <param name="convertFromStateValue">
        /// Called to convert the state to a <see cref="TypedState" /> object.
        /// </param>
        /// <returns>
        /// True if the state was sent to the device, otherwise false.
        /// </returns>
        public async System.Threading.Tasks.Task<bool> SetDeviceStateAsync<TStateValue>(InstanceId deviceId, TStateValue newStateValue, Func<TStateValue, TypedState> convertFromStateValue) where TStateValue : struct
        {
            var result = false;

            var multisiteDeviceClient = GetClient(deviceId);
            if (multisiteDeviceClient != null)
            {
                result = await multisiteDeviceClient.SetDeviceStateAsync(deviceId, newStateValue, convertFromStateValue);
            }

            return result;
        }

        #endregion IDeviceStateControllerClient

        /// <summary>
        /// Returns null for a server id with no registered client and throws only for a null id;
        /// every public method relies on the null check rather than an exception.
        /// </summary>
        private IDeviceStateControllerClient GetClient(InstanceId instanceId)
        {
            if (instanceId == null)
            {
                throw new ArgumentNullException(nameof(instanceId));
            }

            // Clients is keyed by server id, so at most one client per site; a device id whose
            // server id is not a key is treated as unreachable.
            if (Clients.TryGetValue(instanceId.ServerId, out var client))
            {
                return client;
            }

            return null;
        }
    }
}
