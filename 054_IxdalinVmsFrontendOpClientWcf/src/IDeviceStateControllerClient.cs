using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ixdalin.Utilities;
using Ixdalin.Vms.Shared.WebServices.Contracts.EventsAndStates;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf
{
    /// <summary>
    /// Interface of the WCF proxy for the <see cref="IDeviceStateControllerClient" />.
    /// </summary>
    public interface IDeviceStateControllerClient
    {
        /// <summary>Gets the current state of device for this state event type and device id.</summary>
        /// <typeparam name="TStateValue">The expected return type.</typeparam>
        /// <param name="deviceId">The id of the device.</param>
        /// <param name="eventType">The event type of the state.</param>
        /// <param name="convertToStateValue">Function to convert the current state from server to <see cref="TStateValue"/> .</param>
        /// <param name="isConvertibleToStateValue">Function to verify if the state value is convertible.</param>
        /// <returns>The current state for the given device id and event type.</returns>
        TStateValue GetCurrentState<TStateValue>(InstanceId deviceId, StateEventType eventType, Func<TypedState, TStateValue> convertToStateValue, Func<TypedState, bool> isConvertibleToStateValue)
            where TStateValue : struct;

        /// <summary>Gets the current state of device for this state event type and device id.</summary>
        /// <typeparam name="TStateValue">The expected return type.</typeparam>
        /// <param name="deviceId">The id of the device.</param>
        /// <param name="eventType">The event type of the state.</param>
        /// <param name="convertToStateValue">Function to convert the current state from server to <see cref="TStateValue"/> .</param>
        /// <param name="isConvertableToStateValue">Function to verify if the state value is convertible.</param>
        /// <returns>The current state for the given device id and event type.</returns>
        Task<TStateValue> GetCurrentStateAsync<TStateValue>(InstanceId deviceId, StateEventType eventType, Func<TypedState, TStateValue> convertToStateValue, Func<TypedState, bool> isConvertableToStateValue)
            where TStateValue : struct;

        /// <summary>Gets the current state of device for all valid state event types for the device id.</summary>
        /// <typeparam name="TStateValue">The expected return type.</typeparam>
        /// <param name="deviceId">The id of the device.</param>
        /// <param name="convertToStateValue">Function to convert the current state from server to <see cref="TStateValue"/> .</param>
        /// <param name="isConvertibleToStateValue">Function to verify if the state value is convertible.</param>
        /// <returns>The current state for all valid state event types for the device id.</returns>
        IDictionary<StateEventType, TStateValue> GetCurrentStates<TStateValue>(InstanceId deviceId, Func<TypedState, TStateValue> convertToStateValue, Func<TypedState, bool> isConvertibleToStateValue)
            where TStateValue : struct;

        /// <summary>Sets the state of the device.</summary>
        /// <typeparam name="TStateValue">
        /// The type of the state value, that should be convertible to <see cref="TypedState"/>.
        /// </typeparam>
        /// <param name="deviceId">The device id which state will be updated.</param>
        /// <param name="newStateValue">The new state value.</param>
        /// <param name="convertFromStateValue">Function to convert the state value to <see cref="TypedState"/>.</param>
        /// <returns><see langword="true"/> in case of success, <see langword="false"/> otherwise.</returns>
        bool SetDeviceState<TStateValue>(InstanceId deviceId, TStateValue newStateValue, Func<TStateValue, TypedState> convertFromStateValue)
            where TStateValue : struct;

        /// <summary>Sets the state of the device.</summary>
        /// <typeparam name="TStateValue">
        /// The type of the state value, that should be convertible to <see cref="TypedState"/>.
        /// </typeparam>
        /// <param name="deviceId">The device id which state will be updated.</param>
        /// <param name="newStateValue">The new state value.</param>
        /// <param name="convertFromStateValue">Function to convert the state value to <see cref="TypedState"/>.</param>
        /// <returns><see langword="true"/> in case of success, <see langword="false"/> otherwise.</returns>
        Task<bool> SetDeviceStateAsync<TStateValue>(InstanceId deviceId, TStateValue newStateValue, Func<TStateValue, TypedState> convertFromStateValue)
            where TStateValue : struct;
    }
}
