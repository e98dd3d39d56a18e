using System;
using System.Threading.Tasks;
using Ixdalin.Utilities;
using Ixdalin.Vms.Shared.WebServices.Contracts.SharedResourcesBroker;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf.AllegiantControl
{
    /// <summary>
    /// Proxy for communication with the server "Allegiant Control" RESTful service.
    /// </summary>
    public interface IAllegiantControlClient
    {
        /// <summary>
        /// Acquires a trunkline for a given Allegiant id.
        /// </summary>
        /// <param name="allegiantCameraId">The Id of the Allegiant camera whose trunkline to acquire.</param>
        /// <param name="subscriber">Callback for progress of acquiring the trunkline.</param>
        Task AcquireTrunklineAsync(Guid allegiantCameraId, Action<ReservationResult> subscriber);

        /// <summary>
        /// Releases the trunkline associated with the Allegiant with the given id.
        /// In case no trunkline is acquired, the call will have no effect.
        /// </summary>
        /// <param name="allegiantCameraId">The Id of the Allegiant camera whose id to release.</param>
        /// <param name="subscriber">Callback for progress of release and corresponding status.</param>
        Task ReleaseTrunklineAsync(Guid allegiantCameraId, Action<ReservationResult> subscriber);

        /// <summary>
        /// Sets the camera to the given monitor. If the allegiant camera is not 
        /// already acqired, this will implicitly be done as part of this execution.
        /// </summary>
        /// <param name="cameraId">The camera to set.</param>
        /// <param name="monitorId">The monitor to which to set the camera.</param>
        void SetCameraToMonitor(Guid cameraId, Guid monitorId);

        /// <summary>
        /// Tries to set the camera to the given monitor. If the allegiant camera is not 
        /// already acqired, this will implicitly be done as part of this execution.
        /// </summary>
        /// <param name="cameraId">The camera to set.</param>
        /// <param name="monitorId">The monitor to which to set the camera.</param>
        /// <returns>True if executed command successfully otherwise false.</returns>
        bool TrySetCameraToMonitor(Guid cameraId, Guid monitorId);

        /// <summary>
        /// Tries to set the camera to the given monitor. If the allegiant camera is not 
        /// already acqired, this will implicitly be done as part of this execution.
        /// </summary>
        /// <param name="cameraId">The camera to set.</param>
        /// <param name="monitorId">The monitor to which to set the camera.</param>
        /// <returns>True if executed command successfully otherwise false.</returns>
        Task<bool> TrySetCameraToMonitorAsync(Guid cameraId, Guid monitorId);

        /// <summary>
        /// Sends the specified command.
        /// </summary>
        /// <param name="command">The command to send.</param>
        void SendCommand(string command);

        /// <summary>
        /// Sets the osd message for the given allegiant monitor.
        /// </summary>
        /// <param name="monitorId">The monitor id.</param>
        /// <param name="message">The osd message.</param>
        void SetOsdMessage(Guid monitorId, string message);

        /// <summary>
        /// Loads the sequence specified with the given sequence number on the specified monitor in the default pattern.
        /// </summary>
        /// <param name="monitorId">The monitor id.</param>
        /// <param name="sequenceNumber">The sequence number to load in the id map.</param>
        void LoadSequence(Guid monitorId, int sequenceNumber);

        /// <summary>
        /// Executes the command for the sequence already loaded for the given monitor.
        /// </summary>
        /// <param name="monitorId">The monitor id.</param>
        /// <param name="command">The command to execute on the monitor.</param>
        void ControlSequence(Guid monitorId, AllegiantSequenceControlCommand command);
    }
}
