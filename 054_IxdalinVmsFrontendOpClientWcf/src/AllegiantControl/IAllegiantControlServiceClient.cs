using System;
using System.Threading.Tasks;
using Ixdalin.Utilities;
using Ixdalin.Vms.Core;
using Ixdalin.Vms.Shared.WebServices.Contracts.SharedResourcesBroker;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf.AllegiantControl
{
    /// <summary>
    /// Interface for an allegiant control service client.
    /// </summary>
    public interface IAllegiantControlServiceClient : IMatrixCommandExecutor
    {
        /// <summary>
        /// Acquires a trunkline for a given Allegiant Id.
        /// </summary>
        /// <param name="allegiantCameraId">The Id of the Allegiant camera whose trunkline to acquire.</param>
        /// <param name="subscriber">Callback for progress of acquiring the trunkline.</param>
        Task AcquireTrunklineAsync(InstanceId allegiantCameraId, Action<ReservationResult> subscriber);

        /// <summary>
        /// Releases the trunkline associated with the Allegiant with the given id.
        /// In case no trunkline is acquired, the call will have no effect.
        /// </summary>
        /// <param name="allegiantCamera">The Id of the Allegiant whose id to release.</param>
        /// <param name="subscriber">Callback for progress of release and corresponding status.</param>
        Task ReleaseTrunklineAsync(InstanceId allegiantCamera, Action<ReservationResult> subscriber);

        /// <summary>
        /// Tries to set the camera to the given monitor. If the allegiant camera is not 
        /// already acqired, this will implicitly be done as part of this execution.
        /// </summary>
        /// <param name="cameraId">The camera to set.</param>
        /// <param name="monitorId">The monitor to set to.</param>
        /// <returns>True if executed command successfully otherwise false.</returns>
        bool TrySetCameraToMonitor(InstanceId cameraId, InstanceId monitorId);

        /// <summary>
        /// Tries to set the camera to the given monitor. If the allegiant camera is not 
        /// already acqired, this will implicitly be done as part of this execution.
        /// </summary>
        /// <param name="cameraId">The camera to set.</param>
        /// <param name="monitorId">The monitor to set to.</param>
        Task<bool> TrySetCameraToMonitorAsync(InstanceId cameraId, InstanceId monitorId);
    }
}
