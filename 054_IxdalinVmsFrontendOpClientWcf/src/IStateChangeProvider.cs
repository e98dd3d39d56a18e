using System;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf
{
    /// <summary>
    /// Interface for a class that can change the state of something.
    /// </summary>
    public interface IStateChangeProvider
    {
        /// <summary>
        /// Occurs when a state changes.
        /// </summary>
        event EventHandler<DeviceStateClient.StateChangedEventArgs> StateChange;

        /// <summary>
        /// Raises the StateChange event for the connection state, so subscribers can update without
        /// waiting for a real change.
        /// </summary>
        void TriggerConnectionStateChangeEvent();
    }
}
