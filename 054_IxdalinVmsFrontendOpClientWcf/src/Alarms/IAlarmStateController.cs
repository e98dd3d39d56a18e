using System;
using System.Threading.Tasks;
using Ixdalin.Utilities;
using Ixdalin.Vms.Shared.WebServices.Contracts.AlarmService;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf.Alarms
{
    /// <summary>
    /// Interface for an alarm controller, which closes the interface between SDK and WCF.
    /// </summary>
    public interface IAlarmStateController
    {
        /// <summary>
        /// Changes the state of an alarm and returns the result of the process how the alarm state was changed, asynchronously.
        /// </summary>
        /// <param name="alarmToChange">The alarm to be changed.</param>
        /// <param name="requestedState">The desired state.</param>
        /// <returns>The result of the process how the state of the alarm has been changed.</returns>
        Task<ChangeStateResult> ChangeStateAsync(IAlarmItem alarmToChange, AlarmState requestedState);

        /// <summary>
        /// Changes the state of an alarm and returns the result of the process how the alarm state was changed, synchronously.
        /// </summary>
        /// <param name="alarmToChange">The alarm to be changed.</param>
        /// <param name="requestedState">The desired state.</param>
        /// <returns>The result of the process how the state of the alarm has been changed.</returns>
        ChangeStateResult ChangeState(IAlarmItem alarmToChange, AlarmState requestedState);

        /// <summary>
        /// Non blocking method that tries to change the state of an alarm and returns the result of the process how the alarm state was changed or will be changed, asynchronously.
        /// Method can be used in UI that cannot be blocked while processing changes.
        /// </summary>
        /// <param name="alarmToChange">The alarm to be changed.</param>
        /// <param name="requestedState">The desired state.</param>
        /// <returns>The result or task of the process how the state of the alarm has been/will be changed.</returns>
        Task<ChangeStateResult> TryChangeStateAsync(IAlarmItem alarmToChange, AlarmState requestedState);

        /// <summary>
        /// If the client got no changes about alarm states from the server (and logically it will hold at the moment only alarms with state 'RejectedCleared') this method will reset the
        /// alarm states to 'AlarmState.Undisturbed'.
        /// </summary>
        void ResetAlarmStates();

        /// <summary>
        /// Tries to reset the alarm states - block with timeout. If the client doesn't get a response within the provided timeout the alarm states are not reset.
        /// </summary>
        /// <param name="serverId">The management server id.</param>
        /// <param name="timeout">Timeout to wait for a response.</param>
        /// <returns>
        /// If the alarm states got reset within the timeout -> <see langword="true"/>
        /// Otherwise -> <see langword="false"/>
        /// </returns>
        bool TryResetAlarmStates(Guid serverId, TimeSpan timeout);

        /// <summary>
        /// Determines whether the server is currently processing the desired alarm state. Even if the GUI has no update for the alarm, the system is already preparing this change.
        /// </summary>
        /// <returns>'True' if the desired state will be updated by the server.</returns>
        bool IsPendingStateChange(IAlarmItem alarm);
    }
}
